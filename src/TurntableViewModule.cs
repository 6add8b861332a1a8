/*
 * Runs a prize-wheel screen with eight reward slots and two rings of 16 lights. ViewInit builds
 * the prefab and caches its widgets from the turntable data module, and ViewOpen resets to idle
 * and starts the ball blinking. A spin starts from the free, discount or diamond button, each of
 * which charges 5 × TurnTimes + 5 diamonds, or from a rewarded video whose result arrives in
 * OnViewVideo. Both paths end in DoRandom with a 1-based slot number. DoRandom runs
 * YieldShowAnimation to walk the highlight and stop on that slot, then grants the reward and opens
 * the tips view. mState gates new spins, light blinking and data refreshes, and the view closes
 * itself once TurnTimes reaches 20.
 */
using LocalModels;
using LocalModels.Bean;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using KEngine;

/// <summary>
/// 欢乐大转盘界面
/// </summary>
public class TurntableViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    public TurntableViewModule()
    {
    }

    public string GetName()
    {
        return "m_TurntableViewModule";
    }
    /// <summary>
    /// Spin lock: DoRandom sets it to turnning and the reward callbacks set it back to idle. While
    /// it is not idle, clicks, blink events and data refreshes are ignored.
    /// </summary>
    TurntableState mState = TurntableState.idle;

    GameObject m_gameobject;

    Dictionary<string, GameObject> m_gameobjectDic;

    UILabel lbl_coolDown;

    UILabel lbl_Free;

    UITexture tex_Christmas;

    UISprite pic_TurntableGround;

    UILabel Christmasnum;

    UIButton ChristmasButton;

    UILabel ChristmasOK;

    Transform TargetPos;

    TweenPosition tween_Icon;

    UIButton btn_Close;

    /// <summary>
    /// Set when a video is requested and cleared in OnViewVideo, so only video results this view
    /// asked for trigger a spin.
    /// </summary>
    bool isViewingVideo = false;

    /// <summary>
    /// Highlight background for each slot. ShowTurnIndexAsID shows exactly one of them as the spin
    /// passes over a slot.
    /// </summary>
    UISprite[] arrayItemGround = new UISprite[8];

    public GameObject group_noVideo;//没有视频时显示

    /// <summary>
    /// 动态显示
    /// </summary>
    Transform tempIconModel = null;
    //船长实例
    private SelectRoleBehaviourScript roleSprite;
    UISprite[] smallIcons = new UISprite[8];

    UILabel[] lbls_Num = new UILabel[8];

    UIBasicSprite[] pics_Icon = new UIBasicSprite[8];

    UISprite[] pics_SpriteIcon = new UISprite[8];

    /// <summary>
    /// Outer ring lights. Slot k owns light 2k, and its neighbours 2k-1 and 2k+1 are lit with it
    /// during a spin.
    /// </summary>
    UISprite[] pics_OutsidePoint = new UISprite[16];

    UISprite[] pics_InsidePoint = new UISprite[16];

    /// <summary>
    /// 指向
    /// </summary>
    GameObject SmallBG, Arrow;
    /// <summary>
    /// 转盘中八个灯光球
    /// </summary>
    UISprite[] ball_arr = new UISprite[8];

    /// <summary>
    /// 免费按钮
    /// </summary>
    UIButton btn_Free;
    /// <summary>
    /// 视频按钮
    /// </summary>
    UIButton btn_Video;
    /// <summary>
    /// 折扣按钮
    /// </summary>
    UIButton btn_Discount;
    /// <summary>
    /// 钻石购买按钮
    /// </summary>
    UIButton btn_Diamon;
    /// <summary>
    /// 剩余转动次数 
    /// </summary>
    UILabel Turntable_TimesRemain_2;
    UILabel btn_ViewVideoSprite_Price_Discount, btn_ViewVideoSprite_Price, starSpriteLabel_Price;
    UILabel Turntable_Time_2;
    /// <summary>
    /// 八个转盘Icon图标文字背景
    /// </summary>
    UISprite[] spBG = new UISprite[8];
    /// <summary>
    /// Occlusion overlay for each slot, toggled by RefreshSPBG_Occlusion.
    /// </summary>
    UISprite[] spBG_Occlusion = new UISprite[8];
    /// <summary>
    /// 船长对象
    /// </summary>
    public SelectRoleBehaviourScript RoleSprite
    {
        get
        {
            // Looks the captain object up in the scene on first access and caches it for later
            // calls.
            if (roleSprite == null)
            {
                roleSprite = GameObject.FindObjectOfType<SelectRoleBehaviourScript>();
            }
            return roleSprite;
        }
    }

    private bool IsActiveSelf
    {
        get
        {
            // False before ViewInit has run, so callers such as OnRefreshTime do nothing on a view
            // that was never built.
            return m_gameobject != null && m_gameobject.activeSelf;
        }
    }

    public void ViewDestory()
    {

    }

    /// <summary>
    /// Instantiates the prefab and resolves every widget by its object name. Slot and light names
    /// are 1-based, so array index i maps to suffix i + 1. Listeners added here are not removed in
    /// ViewClose, so they stay subscribed for the life of the object.
    /// </summary>
    public GameObject ViewInit()
    {
        m_gameobject = UnityEngine.Object.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UITurntableUIView")) as GameObject;
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        //初始化图标
        for (int i = 0; i < 8; ++i)
        {
            // The first eight table rows fill slots 0–7, so row order decides which reward sits in
            // which slot.
            Turntable_table _tableInfo = ModuleManager.GetTurntableDataModule().ListTable[i];
            arrayItemGround[i] = m_gameobjectDic[string.Format("box_diban_{0}", i + 1)].GetComponent<UISprite>();
            pics_Icon[i] = m_gameobjectDic[string.Format("pic_Icon_{0}", i + 1)].GetComponent<UIBasicSprite>();
            pics_SpriteIcon[i] = m_gameobjectDic[string.Format("pic_Icon_{0}", i + 1)].GetComponent<UISprite>();
            // The icon object may carry a texture instead of a sprite (pic_Icon_1 is also read as
            // a UITexture), so the sprite name is set only when a UISprite exists.
            if (pics_SpriteIcon[i] != null)
            {
                pics_SpriteIcon[i].spriteName = _tableInfo.icon;
            }

            lbls_Num[i] = m_gameobjectDic[string.Format("lbl_Num_{0}", i + 1)].GetComponent<UILabel>();
            lbls_Num[i].text = _tableInfo.num.ToString();
            smallIcons[i] = m_gameobjectDic[string.Format("Sprite_small_{0}", i + 1)].GetComponent<UISprite>();
            smallIcons[i].spriteName = ViewTools.currencyIcon((AwardType)_tableInfo.type);

            ball_arr[i] = m_gameobjectDic["Ball_" + (i + 1)].GetComponent<UISprite>();
        }

        //初始化灯光
        for (int i = 0; i < 16; ++i)
        {
            // Lights lightL1–lightL16 form the outer ring and lightL17–lightL32 the inner ring,
            // both indexed 0–15.
            pics_OutsidePoint[i] = m_gameobjectDic[string.Format("lightL{0}", i + 1)].GetComponent<UISprite>();
            pics_InsidePoint[i] = m_gameobjectDic[string.Format("lightL{0}", i + 1 + 16)].GetComponent<UISprite>();
        }

        btn_Close = m_gameobjectDic["btn_Close"].GetComponent<UIButton>(); ;
        btn_Close.onClick.Add(new EventDelegate(onClick_Close));

        lbl_coolDown = m_gameobjectDic["lbl_coolDown"].GetComponent<UILabel>();
        lbl_Free = m_gameobjectDic["lbl_Free"].GetComponent<UILabel>();
        tex_Christmas = m_gameobjectDic["pic_Icon_1"].GetComponent<UITexture>();
        pic_TurntableGround = m_gameobjectDic["pic_TurntableGround"].GetComponent<UISprite>();
        Christmasnum = m_gameobjectDic["Christmasnum"].GetComponent<UILabel>();
        ChristmasOK = m_gameobjectDic["Christmasok"].GetComponent<UILabel>();
        ChristmasButton = m_gameobjectDic["ChristmasButton"].GetComponent<UIButton>();
        TargetPos = m_gameobjectDic["TargetPos"].transform;
        tween_Icon = m_gameobjectDic["tween_Icon"].GetComponent<TweenPosition>();
        group_noVideo = m_gameobjectDic["group_noVideo"];

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshBlinkOne, e_RefreshBlinkOne);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTime, OnRefreshTime);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTurntableDataTime, OnRefreshTurntableDataTime);

        SmallBG = m_gameobjectDic["SmallBG"];
        Arrow = m_gameobjectDic["Arrow"];
        btn_Free = m_gameobjectDic["btn_Free"].GetComponent<UIButton>();
        btn_Video = m_gameobjectDic["btn_Video"].GetComponent<UIButton>();
        btn_Discount = m_gameobjectDic["btn_Discount"].GetComponent<UIButton>();
        btn_Diamon = m_gameobjectDic["btn_Diamon"].GetComponent<UIButton>();
        UIEventListener.Get(btn_Free.gameObject).onClick = OnClickFree;
        UIEventListener.Get(btn_Video.gameObject).onClick = OnClickVideo;
        UIEventListener.Get(btn_Discount.gameObject).onClick = OnClickDiscount;
        UIEventListener.Get(btn_Diamon.gameObject).onClick = OnClickDiamon;
        Turntable_TimesRemain_2 = m_gameobjectDic["Turntable_TimesRemain_2"].GetComponent<UILabel>();
        btn_ViewVideoSprite_Price_Discount = m_gameobjectDic["btn_ViewVideoSprite_Price_Discount"].GetComponent<UILabel>();
        btn_ViewVideoSprite_Price = m_gameobjectDic["btn_ViewVideoSprite_Price"].GetComponent<UILabel>();
        starSpriteLabel_Price = m_gameobjectDic["starSpriteLabel_Price"].GetComponent<UILabel>();
        Turntable_Time_2 = m_gameobjectDic["Turntable_Time_2"].GetComponent<UILabel>();

        // The countdown label is updated only from this event, as mm:ss.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Turntable_Miss_Left_Time, OnTurntable_Miss_Left_Time);

        for (int i = 0; i < 8; i++)
        {
            spBG[i] = m_gameobjectDic["bg_Img_" + (i + 1)].GetComponent<UISprite>();
            spBG_Occlusion[i] = m_gameobjectDic["bg_Img_" + (i + 1) + " (1)"].GetComponent<UISprite>();
        }

        return m_gameobject;
    }

    /// <summary>
    /// Runs on every open. It returns a leftover pooled icon, forces idle, checks for a new day and
    /// refreshes prices before starting the ball animation.
    /// </summary>
    public void ViewOpen()
    {
        if (tempIconModel != null)
        {
            PoolManager.instance.poolSkin.Despwan(tempIconModel);
            tempIconModel = null;
        }

        //初始化
        mState = TurntableState.idle;

        // Subscribed per open and removed in ViewClose, so video results are handled only while
        // the view is open.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);

        OnRefreshTime(null);
        RefreshBtns();

        //播放灯光动画
        ZS_CorController.CoroutineInit(ZS_CoroutineType.Turntable_ChangeLight, ChangeLight());

        // With index -1 and the default Positive = true, no slot matches, so every occlusion
        // overlay is hidden.
        RefreshSPBG_Occlusion(-1);
    }

    private void RefreshSPBG()
    {

    }
    /// <summary>
    /// 刷新遮挡图片显示
    /// </summary>
    /// <param name="index">0到7</param>
    private void RefreshSPBG_Occlusion(int index, bool Positive = true)
    {
        // Positive = true shows only the given slot; false shows every slot except it.
        // YieldShowAnimation uses false to cover all but the winning slot.
        for (int i = 0; i < 8; i++)
        {
            spBG_Occlusion[i].gameObject.SetActive(Positive ? index == i : !(index == i));
        }
    }

    /// <summary>
    /// Price and remaining count both come from TurnTimes. For example, TurnTimes 3 gives a price
    /// of 20 and 17 spins left. At 20 spins the view closes itself.
    /// </summary>
    private void RefreshBtns()
    {

        // The price shown here must match the amount charged in onClick_DoRandom, which uses the
        // same formula.
        starSpriteLabel_Price.text = ((5 * ModuleManager.GetTurntableDataModule().TurnTimes) + 5)
            .ToString();

        Turntable_TimesRemain_2.text = (20 - ModuleManager.GetTurntableDataModule().TurnTimes)
            .ToString();

        if (ModuleManager.GetTurntableDataModule().TurnTimes >= 20)
        {
            ModuleManager.GetTurntableDataModule().ClearMainEnterLeftShowTurntable();
            ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
        }
    }

    void SetBtn_turnState(bool free, bool video, bool discount, bool diamon)
    {
        btn_Free.gameObject.SetActive(free);
        btn_Video.gameObject.SetActive(video);
        btn_Discount.gameObject.SetActive(discount);
        btn_Diamon.gameObject.SetActive(diamon);
    }

    void StartTurning()
    {
        btn_Close.gameObject.SetActive(false);
    }

    void EndTurning()
    {
        btn_Close.gameObject.SetActive(true);

        RefreshBtns();
    }

    public void ViewClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);

        if (tempIconModel != null)
        {
            PoolManager.instance.poolSkin.Despwan(tempIconModel);
            tempIconModel = null;
        }
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {

    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
    }

    /// <summary>
    /// The free, discount and diamond buttons all go through onClick_DoRandom, so each one charges
    /// the same diamond price.
    /// </summary>
    void OnClickFree(GameObject obj)
    {
        onClick_DoRandom();
    }

    void OnClickVideo(GameObject obj)
    {
        OnClickViewVideo();
    }

    void OnClickDiscount(GameObject obj)
    {
        onClick_DoRandom();
    }

    void OnClickDiamon(GameObject obj)
    {
        onClick_DoRandom();
    }

    void OnTurntable_Miss_Left_Time(object obj)
    {
        // TimeSpan prints hh:mm:ss, and removing the first three characters leaves mm:ss. For
        // example, 125 seconds gives "00:02:05", which becomes "02:05".
        Turntable_Time_2.text = new TimeSpan(0, 0, ModuleManager.GetTurntableDataModule().left_turn_main_btn).ToString().Remove(0, 3);
    }

    bool IsAreadyVideo()
    {
        return IronSourceEvents.Instance.isReadyVideoAd(); ;
    }
    void OnClickViewVideo()
    {
        // Refuses a new video while a spin is running or a video is already pending. It also stops
        // when the connection prompt is shown or no ad is ready.
        if (mState != TurntableState.idle)
        {
            return;
        }

        //正在转盘或者正在看视频则不可以点击
        if (isViewingVideo)
            return;
        if (ViewTools.ShowConnectTips())
        {
            return;
        }
        //判断是否有视频
        if (!IsAreadyVideo())
        {
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1002));
            return;
        }
        // Set before showing the ad so that OnViewVideo accepts the result.
        isViewingVideo = true;
        //调用视频接口
        IronSourceEvents.Instance.showVideoAD();

    }

    /// <summary>
    /// A rewarded video grants one spin without a diamond charge. It uses up a free video turn if
    /// any remain and still counts toward TurnTimes. Any other result only clears the pending flag.
    /// </summary>
    private void OnViewVideo(object mValue)
    {
        if (mValue == null)
        {
            return;
        }
        if (!isViewingVideo)
        {
            return;
        }

        VideoCallBack _callBack = (VideoCallBack)mValue;
        isViewingVideo = false;

        if (_callBack == VideoCallBack.Reward)
        {
            if (ModuleManager.GetTurntableDataModule().FressTimes_Video > 0)
            {
                ModuleManager.GetTurntableDataModule().FressTimes_Video -= 1;
            }

            ModuleManager.GetTurntableDataModule().TurnTimes += 1;
            // A negative result from the data module means no spin is played.
            int i = ModuleManager.GetTurntableDataModule().DoRandom();
            if (i >= 0)
            {
                DoRandom(i);
            }
            
        }
    }

    void OnRefreshTurntableDataTime(object obj)
    {
        if (mState != TurntableState.idle) return;

        RefreshBtns();
    }

    /// <summary>
    /// Resets the turntable data when the data module reports a new day. ViewOpen calls this
    /// directly with a null payload.
    /// </summary>
    void OnRefreshTime(object obj)
    {
        if (!IsActiveSelf)
            return;

        if (ModuleManager.GetTurntableDataModule().IsNewDay())
        {
            ModuleManager.GetTurntableDataModule().SetNewData();
        }
    }

    void e_RefreshBlinkOne(object mValue)
    {
        //闪烁灯光
        if (mState == TurntableState.idle)
        {
            // The event payload is an int phase. Inner and outer lights alternate parity, so each
            // ring shows every other light and flipping the phase swaps them.
            int _index = (int)mValue;
            for (int i = 0; i < 16; i++)
            {
                pics_InsidePoint[i].gameObject.SetActive(((i + _index) % 2) == 0);
                pics_OutsidePoint[i].gameObject.SetActive(((i + _index + 1) % 2) == 0);
            }
        }
    }

    void onClick_Close()
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("m_TurntableViewModule");
    }

    /// <summary>
    /// 进行随机模拟
    /// </summary>
    void onClick_DoRandom()
    {

        // Only one spin may run at a time.
        if (mState != TurntableState.idle)
        {
            return;
        }

        bool isTurning = false;

        // The charge is passed as a negative diamond amount equal to the displayed price.
        // TurnTimes rises only on success.
        ViewTools.DoConsumption(-((5 * ModuleManager.GetTurntableDataModule().TurnTimes) + 5), CurrencyType.Diamonds, delegate (bool result)
        {
            if (result == true)
            {
                isTurning = true;
                ModuleManager.GetTurntableDataModule().TurnTimes += 1;
            }
            else
            {
                ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1040));
            }
        });

        // The spin proceeds only if the callback has already set isTurning by the time
        // DoConsumption returns.
        if (!isTurning)
            return;

        int _ranResult = ModuleManager.GetTurntableDataModule().DoRandom();

        if (_ranResult >= 0)
        {
            DoRandom(_ranResult);
        }
    }

    /// <summary>
    /// Starts a spin on the 1-based slot _ranResult. It logs an analytics event, locks the view,
    /// runs the wheel animation and then grants the reward. TurnTableTimes is incremented right
    /// after the animation is scheduled, not when it finishes.
    /// </summary>
    void DoRandom(int _ranResult)
    {
        // Number of spins already used, formed as total minus remaining. It picks which analytics
        // event is sent.
        int tmpShu = (ModuleManager.GetTurntableDataModule().GetTotalTimes() - ModuleManager.GetTurntableDataModule().GetLeftTotalTimes());
        UmengUtils.m_builder.SendMessageByID(GAEventType.Turntable_ + tmpShu);

        Turntable_TimesRemain_2.text = (20 - ModuleManager.GetTurntableDataModule().TurnTimes).ToString();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Turntable_Get_One, 0);

        StartTurning();
        mState = TurntableState.turnning;
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/kaishi", 1f);


        KAsync.Start().Coroutine(YieldShowAnimation(_ranResult)).Then(delegate ()
        {
            Turntable_table _reward = ModuleManager.GetTurntableDataModule().GetReward(_ranResult);
            TurnReward _rewardTips = new TurnReward();
            _rewardTips.num = _reward.num;
            _rewardTips.spriteName = _reward.icon;
            _rewardTips.type = _reward.type;
            Debug.Log("AwardType : " + (AwardType)_reward.type);
            // A skin reward unlocks the view immediately. It picks a piece by weight from the
            // semicolon-separated weightPiece list and awards it as role ID r_index + 1. The tip
            // shows the matching award item's icon when one exists.
            if (_reward.type == (int)AwardType.Skin)
            {
                mState = TurntableState.idle;

                int r_index = ExtendTools.ListIntRandIndexForWeight(ExtendTools.ListStringToInt(_reward.weightPiece, ';'));
                ViewTools.DoAward((AwardType)_reward.type, _reward.num, r_index + 1);
                Item_Award _item = ZS_Entity<LocalModelManager>.GetEntity().GetItem_AwardModelInstance().GetAllElements().FirstOrDefault(item => item.roleID == (r_index + 1));

                if (_item != null)
                {
                    _rewardTips.spriteName = _item.icon;
                }
            }
            else
            {
                // For other rewards, the grant and the unlock wait _startAnimTime, which is zero
                // except for the Model type.
                float _startAnimTime = 0f;
                if (_reward.type == (int)AwardType.Model)
                {
                    _startAnimTime = tween_Icon.duration;
                    tween_Icon.gameObject.GetComponent<UISprite>().spriteName = _reward.icon;
                    // TargetPos is used as scratch to turn the world positions of the won slot's
                    // icon and the Christmasnum label into local tween endpoints.
                    TargetPos.position = pics_Icon[_ranResult - 1].transform.position;
                    tween_Icon.from = TargetPos.localPosition;
                    TargetPos.position = Christmasnum.transform.position;
                    tween_Icon.to = TargetPos.localPosition;
                    tween_Icon.gameObject.SetActive(true);
                    tween_Icon.ResetToBeginning();
                    tween_Icon.Play(true);
                }

                KAsync.Start().WaitForSeconds(_startAnimTime).Then(delegate ()
                {
                    mState = TurntableState.idle;
                    ViewTools.DoAward((AwardType)_reward.type, _reward.num);
                    tween_Icon.gameObject.SetActive(false);
                });
            }

            // Runs before the delayed award of non-skin rewards, so the close button returns while
            // mState can still be turnning.
            EndTurning();
            // The tips view reads its reward from these static fields, so they must be set before
            // OpenView.
            TurntableTipsViewModule._reward = _reward;
            TurntableTipsViewModule.Reward = _rewardTips;
            ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("TurntableTipsViewModule");
        });
        ModuleManager.GetTurntableDataModule().TurnTableTimes++;
    }

    /// <summary>
    /// 转盘动画
    /// </summary>
    /// <returns></returns>
    IEnumerator YieldShowAnimation(int mID)
    {
        // The animation has two phases. It first steps fast for 2 seconds from a random slot, then
        // slows down onto the 1-based slot mID, and finally flashes the winner and restores the
        // wheel.
        Arrow.SetActive(false);
        float _holeTime = Time.time + 2;
        float _holdTime = 0.01f;
        int _index = UnityEngine.Random.Range(0, 8);
        while (_holeTime > Time.time)
        {
            _index += 1;
            if (_index > 7)
            {
                _index = 0;
            }
            ShowTurnIndexAsID(_index % 8);
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/guocheng", 1f);
            yield return new WaitForSeconds(_holdTime);
        }

        // The slow phase runs from _index - 14 up to mID, so it takes mID + 15 - _index steps. For
        // example, _index 5 and mID 3 give 13 steps, from -9 up to 3.
        int _target = _index - 14;

        while (_target != mID + 1)
        {
            // The denominator shrinks toward 1 as the target nears, so each pause grows more than
            // the last. In the example above, the first step adds about 0.005 s and the last adds
            // 0.07 s.
            _holdTime += 0.07f / (mID + 1 - _target);

            // These two formulas map any integer to slots 0–7 in order. For example, -9 → 6, -8 →
            // 7, -7 → 0, 0 → 7 and 1 → 0. The last step, at mID - 1, lands on slot mID - 1.
            if (_target > 0)
            {
                int _id = Mathf.Abs(_target % 8) - 1;
                if (_id < 0)
                {
                    _id = 7;
                }
                ShowTurnIndexAsID(_id);
            }
            else
            {
                ShowTurnIndexAsID(7 - Mathf.Abs((_target) % 8));
            }

            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/guocheng", 1f);
            _target += 1;
            yield return new WaitForSeconds(_holdTime);
        }

        // Dims every slot except the winner and hides their counts until the restore loop below.
        for (int i = 0; i < 8; i++)
        {
            if (i == mID - 1)
            {
                pics_Icon[i].color = Color.white;
            }
            else
            {
                lbls_Num[i].gameObject.SetActive(false);
                pics_Icon[i].color = ExtendTools.HexToColor("545454FF");
            }
        }

        Turntable_table _reward = ModuleManager.GetTurntableDataModule().GetReward(mID);

        if (_reward.type == (int)AwardType.Diamond)
        {
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/JieShu2", 1f);
        }
        else
        {
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/JieShu1", 1f);
        }

        // The winner's colour tween, the fast blinking and the background sprite swap all last the
        // TweenColor duration of the winning slot.
        pic_TurntableGround.gameObject.SetActive(true);
        ExtendTools.TweenColorPlay(arrayItemGround[mID - 1].transform);
        KAsync.Start().Coroutine(YieldShowFast(mID));
        ExtendTools.TweenScalePlay(pics_Icon[mID - 1].transform);

        RefreshSPBG_Occlusion(mID - 1, false);
        // Swaps the winner's label background to the other of two sprite names for the flash, then
        // restores the old name afterwards.
        string oldName = spBG[mID - 1].spriteName;
        string newName = "ScoreUI_Rotary table2";
        if (oldName == "ScoreUI_Rotary table2")
        {
            newName = "ScoreUI_Rotary table1";
        }
        else
        {
            newName = "ScoreUI_Rotary table2";
        }
        spBG[mID - 1].spriteName = newName;
        yield return new WaitForSeconds(arrayItemGround[mID - 1].GetComponent<TweenColor>().duration);
        spBG[mID - 1].spriteName = oldName;
        pic_TurntableGround.gameObject.SetActive(false);

        Arrow.SetActive(true);

        // Undoes every change made during the spin, so the next spin starts from a clean wheel.
        RefreshSPBG_Occlusion(-1);

        for (int i = 0; i < 8; i++)
        {
            pics_Icon[i].color = Color.white;
            lbls_Num[i].gameObject.SetActive(true);
            arrayItemGround[i].gameObject.SetActive(false);
            arrayItemGround[i].color = Color.white;
        }
    }

    IEnumerator YieldShowFast(int mID)
    {
        // Flips the light phase every 0.05 s, for as long as the winner's colour tween lasts.
        float _holeTime = Time.time + arrayItemGround[mID - 1].GetComponent<TweenColor>().duration;
        int _index = 0;
        while (_holeTime > Time.time)
        {
            _index += 1;
            for (int i = 0; i < 16; i++)
            {
                pics_InsidePoint[i].gameObject.SetActive(((i + _index) % 2) == 0);
                pics_OutsidePoint[i].gameObject.SetActive(((i + _index + 1) % 2) == 0);
            }
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// 转盘，为对应的index添加灯光
    /// </summary>
    /// <param name="mID"></param>
    void ShowTurnIndexAsID(int mID)
    {
        //关闭所有的灯光
        for (int i = 0; i < 16; i++)
        {
            pics_InsidePoint[i].gameObject.SetActive(false);
            pics_OutsidePoint[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < 8; i++)
        {
            arrayItemGround[i].gameObject.SetActive(false);
        }

        // Lights slot mID's centre light and its two neighbours in both rings, wrapping at the
        // ring ends. For example, slot 0 lights 15, 0 and 1.
        int _midIndex = mID * 2;
        int _beginIndex = _midIndex - 1;
        if (_beginIndex < 0)
        {
            _beginIndex = 15;
        }
        int _endIndex = _midIndex + 1;
        if (_endIndex > 15)
        {
            _endIndex = 0;
        }
        pics_InsidePoint[_midIndex].gameObject.SetActive(true);
        pics_InsidePoint[_beginIndex].gameObject.SetActive(true);
        pics_InsidePoint[_endIndex].gameObject.SetActive(true);

        pics_OutsidePoint[_midIndex].gameObject.SetActive(true);
        pics_OutsidePoint[_beginIndex].gameObject.SetActive(true);
        pics_OutsidePoint[_endIndex].gameObject.SetActive(true);


        arrayItemGround[mID].gameObject.SetActive(true);
    }

    /// <summary>
    /// 八个球闪烁
    /// </summary>
    /// <returns></returns>
    private IEnumerator ChangeLight()
    {
        // Waits one frame before the first check. The loop then ends when the view is deactivated,
        // swapping the ball sprites every 0.2 s.
        yield return null;
        bool light = false;
        while (m_gameobject.activeSelf)
        {
            for (int i = 0; i < 8; ++i)
            {
                if (light)
                {
                    ball_arr[i].spriteName = i % 2 == 0 ? "ScoreUI_raffle3" : "ScoreUI_raffle4";
                }
                else
                {
                    ball_arr[i].spriteName = i % 2 == 0 ? "ScoreUI_raffle4" : "ScoreUI_raffle3";
                }
            }

            yield return new WaitForSeconds(0.2f);
            light = !light;
        }
    }

    public void OnLanguageChange()
    {
    }

    public void OnLanguageChange(LanguageType languageType)
    {
    }
}
