/*
 * Plays a rank-up animation on a scrollable list of ladder tiers and then shows the rank-up
 * reward. ViewInit spawns one pooled row per entry of the ladder module's dicLadderResult and
 * caches that row's widgets in dicInstantItem, keyed by ladder ID. ViewOpen drives a timed
 * sequence. It locks input and snaps the list, styles every row as completed or locked, reveals
 * the current tier, slides a marker from the previous tier to it, and then shows the reward panel.
 * The close button appears only after the box view reports it has closed, and closing calls
 * LadderUpResult before the view shuts.
 */
using System;
using System.Collections.Generic;
using LocalModels;
using LocalModels.Bean;
using UnityEngine;

public class LadderInstantViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    /// <summary>
    /// Holds the cached widget handles for one spawned row. Writes such as
    /// dicInstantItem[id].lbl_RankName.text work even though this is a struct, because the fields
    /// are component references and the write changes the component, not the stored copy.
    /// </summary>
    public struct LadderInstantItem
    {
        public Transform transform;
        public UISprite Ladder_IP_Icon_Img_icon;
        public UILabel Ladder_IP_Icon_Img_iconlv;
        public UISprite pic_LadderResult_Icon;
        public UILabel lbl_saveUpdate;

        public UISprite pic_Locked;
        public UISprite pic_bg;
        public Transform group_EffectPos;
        public GameObject UIEffect_jieshuan;
        /// <summary>
        /// Used only for its from and to scales. The sequence assigns those scales to localScale
        /// directly instead of playing the tween.
        /// </summary>
        public TweenScale tweenSclgroup_huizhang;

        public UISprite group_BG_1;
        public UISprite group_BG_2;
        public UISprite group_BG_On;
        public UISprite group_BG_Off;

        public UILabel lbl_saveUpdate_Off;
        public UISprite pic_bg_Off;
        public UILabel lbl_RankName;
	}
    /// <summary>
    /// Filled once in ViewInit from dicLadderResult. Every later lookup by ladder ID, including the
    /// current ID and the current ID minus 1, expects that key to be present here.
    /// </summary>
    private Dictionary<int, LadderInstantItem> dicInstantItem = new Dictionary<int, LadderInstantItem>();

    /// <summary>
    /// The "_up" widgets show the new tier, and the widgets below show the tier one ID lower.
    /// </summary>
    private UISprite Ladder_IP_Icon_Img_1_up;
    private UILabel Ladder_IP_Icon_Img_2_up;

    private UISprite Ladder_IP_Icon_Img_1;
    private UILabel Ladder_IP_Icon_Img_2;

    /// <summary>
    /// Reward counts and the chest preview, filled in the final step of ViewOpen from
    /// ladderUpReward.
    /// </summary>
    private UILabel Ladder_IP_Reward_Star_Num;
    private UILabel Ladder_IP_Reward_Diamond_Num;
    private UITexture Ladder_IP_Reward_Chest_Icon;

    private UIGrid UIGrid_Main;
    private UICenterOnChild UICenter_Main;
    private GameObject Group_LadderReward;


    /// <summary>
    /// Caches render-texture cameras for the chest preview. Only key 1 is used, so the camera is
    /// created on the first open and reused after that.
    /// </summary>
    private Dictionary<int, Camera_RenderTex> box_renderTexDic = new Dictionary<int, Camera_RenderTex>();

    private UIButton btn_Ladder_IP_BtnClose;
    private UIPanel panelScoll;

    public string GetName()
    {
        return "LadderInstantViewModule";
    }

    public void ViewDestory()
    {
    }

    private GameObject m_gameobject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    /// <summary>
    /// Builds the view once from its prefab. Every widget lookup uses a name or path that must
    /// exist in the prefab, or the indexer or GetComponent call fails.
    /// </summary>
    public GameObject ViewInit()
    {
        m_gameobject = UnityEngine.Object.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UILadder_InstantPromotionUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        Ladder_IP_Icon_Img_1 = m_gameobjectDic["Ladder_IP_Icon_Img_1"].GetComponent<UISprite>();
        Ladder_IP_Icon_Img_2 = m_gameobjectDic["Ladder_IP_Icon_Img_2"].GetComponent<UILabel>();
        Ladder_IP_Icon_Img_1_up = m_gameobjectDic["Ladder_IP_Icon_Img_1_up"].GetComponent<UISprite>();
        Ladder_IP_Icon_Img_2_up = m_gameobjectDic["Ladder_IP_Icon_Img_2_up"].GetComponent<UILabel>();

        Ladder_IP_Reward_Star_Num = m_gameobjectDic["Ladder_IP_Reward_Star_Num"].GetComponent<UILabel>();
        Ladder_IP_Reward_Diamond_Num = m_gameobjectDic["Ladder_IP_Reward_Diamond_Num"].GetComponent<UILabel>();
        Ladder_IP_Reward_Chest_Icon = m_gameobjectDic["Ladder_IP_Reward_Chest_Icon"].GetComponent<UITexture>();
        // The OK button opens the chest view. The close button only becomes visible after that
        // view closes (see On_CloseBoxView).
        m_gameobjectDic["Ladder_IP_BtnOK"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Receive));

        Group_LadderReward = m_gameobjectDic["Group_LadderReward"];
        UIGrid_Main = m_gameobjectDic["UIGrid_Main"].GetComponent<UIGrid>();
        UICenter_Main = m_gameobjectDic["UIGrid_Main"].GetComponent<UICenterOnChild>();

        btn_Ladder_IP_BtnClose = m_gameobjectDic["btn_Ladder_IP_BtnClose"].GetComponent<UIButton>();
        btn_Ladder_IP_BtnClose.onClick.Add(new EventDelegate(OnClick_Ladder_IP_BtnClose));

        panelScoll = m_gameobjectDic["UIScrollView_Main"].GetComponent<UIPanel>();

        foreach (var item in ModuleManager.GetLadderDataModule().dicLadderResult)
        {
            // One row per ladder result, spawned from the effect pool as a child of the grid so
            // the grid can lay the rows out.
            Transform tf = PoolManager.instance.poolEffect.DoSpawn("UIItemEffect_Ladder_Instan", UIGrid_Main.transform);
            // Keyed by the tier's ID. A duplicate ID would overwrite the earlier entry, which
            // leaves the earlier spawned row without a handle.
            dicInstantItem[item.Value.LadderData.ID] = new LadderInstantItem()
            {
                transform = tf,
                Ladder_IP_Icon_Img_icon = tf.Find("group_huizhang/Ladder_IP_Icon_Img_icon").GetComponent<UISprite>(),
                Ladder_IP_Icon_Img_iconlv = tf.Find("group_huizhang/Ladder_IP_Icon_Img_iconlv").GetComponent<UILabel>(),

                lbl_saveUpdate = tf.Find("group_duanwei/lbl_saveUpdate").GetComponent<UILabel>(),
                pic_LadderResult_Icon = tf.Find("group_duanwei/pic_LadderResult_Icon").GetComponent<UISprite>(),

                pic_Locked = tf.Find("group_huizhang/pic_Locked").GetComponent<UISprite>(),
                pic_bg = tf.Find("group_duanwei/pic_bg").GetComponent<UISprite>(),
                group_EffectPos = tf.Find("group_EffectPos"),

                UIEffect_jieshuan = tf.Find("group_EffectPos/UIEffect_jieshuan").gameObject,
                tweenSclgroup_huizhang = tf.Find("group_huizhang").GetComponent<TweenScale>(),

                group_BG_On = tf.Find("group_BG/group_BG_On").GetComponent<UISprite>(),
                group_BG_Off = tf.Find("group_BG/group_BG_Off").GetComponent<UISprite>(),
                lbl_saveUpdate_Off = tf.Find("group_duanwei/lbl_saveUpdate_Off").GetComponent<UILabel>(),
                pic_bg_Off = tf.Find("group_duanwei/pic_bg_Off").GetComponent<UISprite>(),
                group_BG_1 = tf.Find("group_BG/group_BG_1").GetComponent<UISprite>(),
                group_BG_2 = tf.Find("group_BG/group_BG_2").GetComponent<UISprite>(),
                lbl_RankName = tf.Find("group_duanwei/lbl_RankName").GetComponent<UILabel>(),
            };
        }

        // Asks the grid to lay out the rows that were just spawned.
        UIGrid_Main.repositionNow = true;
        return m_gameobject;
    }

    /// <summary>
    /// The sequence, timed from when the open starts: 3 frames to style the rows; then +1.7 s to
    /// highlight the current tier; +2.3 s to reveal it; the centre callback, which moves the marker
    /// 1 s after centring; and 3 s after the styling step, the reward panel.
    /// </summary>
    public void ViewOpen()
    {
        // The scroll panel stays disabled until the three-frame wait, when the rows are restyled.
        panelScoll.enabled = false;
        // A near-infinite spring makes the upcoming CenterOn snap almost immediately. The reward
        // step puts it back to 8 so that later user scrolling eases smoothly.
        UICenter_Main.springStrength = 999999;
        Group_LadderReward.SetActive(false);
        btn_Ladder_IP_BtnClose.gameObject.SetActive(false);

        foreach (var item in ModuleManager.GetLadderDataModule().dicLadderResult)
        {
            int id = item.Value.LadderData.ID;
            // Rows ignore input until the marker tween starts in the centre callback, which turns
            // these colliders back on.
            dicInstantItem[id].transform.GetComponent<BoxCollider>().enabled = false;
        }

        // The second WaitForSeconds is chained after the first callback, so the reward step runs
        // about 3 s after the rows were styled.
        KEngine.KAsync.Start().WaitForFrames(3).Then(delegate
        {
            panelScoll.enabled = true;
            foreach (var item in ModuleManager.GetLadderDataModule().dicLadderResult)
            {
                int id = item.Value.LadderData.ID;
                // ladderName holds a numeric language-table ID, so int.Parse throws if it is not
                // an integer string.
                dicInstantItem[id].lbl_RankName.text = LanguageManager.GetInfoByID(int.Parse(item.Value.LadderData.ladderName));
                // Each IsComplate flag toggles pairs of opposite visuals: the lock icon, BG_1
                // versus BG_2, and the normal versus Off label and background.
                dicInstantItem[id].pic_Locked.gameObject.SetActive(!item.Value.IsComplate);
                dicInstantItem[id].group_BG_1.gameObject.SetActive(item.Value.IsComplate);
                dicInstantItem[id].group_BG_2.gameObject.SetActive(!item.Value.IsComplate);

                dicInstantItem[id].group_BG_On.gameObject.SetActive(false);
                dicInstantItem[id].group_BG_Off.gameObject.SetActive(true);

                dicInstantItem[id].lbl_saveUpdate_Off.gameObject.SetActive(!item.Value.IsComplate);
                dicInstantItem[id].pic_bg_Off.gameObject.SetActive(!item.Value.IsComplate);
                dicInstantItem[id].pic_bg.gameObject.SetActive(item.Value.IsComplate);
                dicInstantItem[id].pic_LadderResult_Icon.gameObject.SetActive(item.Value.IsComplate);


                // A completed tier shows its full-colour icon in white and its result icon. A
                // locked tier shows the "_hui" variant of the icon, a fixed tint, and hides its
                // labels.
                if (item.Value.IsComplate)
                {
                    dicInstantItem[item.Value.LadderData.ID].Ladder_IP_Icon_Img_icon.spriteName = item.Value.LadderData.icon;
                    dicInstantItem[item.Value.LadderData.ID].Ladder_IP_Icon_Img_iconlv.text = item.Value.LadderData.icon_lv;
                    dicInstantItem[item.Value.LadderData.ID].Ladder_IP_Icon_Img_iconlv.color = ExtendTools.HexToColor("ffffffff");

                    dicInstantItem[id].pic_Locked.spriteName = "UIItemEffect_Ladder_Instan";
                    dicInstantItem[id].pic_LadderResult_Icon.spriteName = item.Value.GetIcon();
                    // A negative ComplateScore shows text 1166 by itself. Otherwise text 1165 is
                    // followed by the score: a score of 12 gives text 1165 then "12".
                    if (item.Value.ComplateScore < 0)
                    {
                        dicInstantItem[id].lbl_saveUpdate.text = LanguageManager.GetInfoByID(1166);

                    }
                    else
                    {
                        dicInstantItem[id].lbl_saveUpdate.text = $"{LanguageManager.GetInfoByID(1165)}{item.Value.ComplateScore}";
                    }
                    dicInstantItem[item.Value.LadderData.ID].lbl_saveUpdate.gameObject.SetActive(true);
                    dicInstantItem[item.Value.LadderData.ID].pic_bg.gameObject.SetActive(true);
                }
                else
                {
                    dicInstantItem[item.Value.LadderData.ID].Ladder_IP_Icon_Img_icon.spriteName = string.Format("{0}_hui", item.Value.LadderData.icon);
                    dicInstantItem[item.Value.LadderData.ID].Ladder_IP_Icon_Img_iconlv.text = item.Value.LadderData.icon_lv;
                    dicInstantItem[item.Value.LadderData.ID].Ladder_IP_Icon_Img_iconlv.color = ExtendTools.HexToColor("93a8cdff");

                    dicInstantItem[id].lbl_saveUpdate.text = LanguageManager.GetInfoByID(1011);
                    dicInstantItem[id].pic_Locked.spriteName = "jnui4";
                    dicInstantItem[id].pic_LadderResult_Icon.spriteName = "UIItemEffect_Ladder_Instan";
                    dicInstantItem[item.Value.LadderData.ID].lbl_saveUpdate.gameObject.SetActive(false);
                    dicInstantItem[item.Value.LadderData.ID].pic_bg.gameObject.SetActive(false);
                }

                // Puts every row back to its pre-reveal state: effect off and emblem at its "from"
                // scale. The 2.3 s reveal then jumps the current row to "to".
                dicInstantItem[item.Value.LadderData.ID].UIEffect_jieshuan.SetActive(false);
                dicInstantItem[item.Value.LadderData.ID].tweenSclgroup_huizhang.transform.localScale = dicInstantItem[item.Value.LadderData.ID].tweenSclgroup_huizhang.from;
            }

            // Lights the current tier's On background before the reveal. The current tier is
            // LadderElement, read again when the timer fires.
            KEngine.KAsync.Start().WaitForSeconds(1.7f).Then(delegate
            {
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].group_BG_On.gameObject.SetActive(true);
            });
            // Reveal step. It turns the current row into its completed look, showing text 1168 in
            // place of the score and hiding the result icon and lock.
            KEngine.KAsync.Start().WaitForSeconds(2.3f).Then(delegate
            {
                // 底框翻开
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].UIEffect_jieshuan.SetActive(true);
                // 图片
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].Ladder_IP_Icon_Img_icon.spriteName = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
                // The level text is white here, matching the completed rows.
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].Ladder_IP_Icon_Img_iconlv.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].Ladder_IP_Icon_Img_iconlv.color = ExtendTools.HexToColor("ffffffff");
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].lbl_saveUpdate.gameObject.SetActive(false);
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].pic_bg.gameObject.SetActive(false);
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].lbl_saveUpdate.text = LanguageManager.GetInfoByID(1168);
                // 大图标动
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].tweenSclgroup_huizhang.transform.localScale = dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].tweenSclgroup_huizhang.to;
                // 底框颜色
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].group_BG_1.gameObject.SetActive(true);
                // Clears the locked and Off visuals that were set in the styling pass, so the row
                // shows only the BG_1 background.
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].group_BG_2.gameObject.SetActive(false);
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].group_BG_Off.gameObject.SetActive(false);


                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].lbl_saveUpdate_Off.gameObject.SetActive(false);
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].pic_bg_Off.gameObject.SetActive(false);
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].pic_bg.gameObject.SetActive(false);
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].pic_LadderResult_Icon.gameObject.SetActive(false);
                dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].pic_Locked.gameObject.SetActive(false);

            });
            UICenter_Main.onCenter = delegate (GameObject _obj)
            {
                // Requires the previous ID (current minus 1) to be a key, because the marker
                // starts on that row.
                Transform _before = dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID - 1].transform;
                Transform _next = dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].transform;


                // Kept in myEffect so that the reward step and ViewClose can return it to the
                // pool.
                myEffect = PoolManager.instance.poolEffect.DoSpawn("field_UIEffect_LadderMark", m_gameobject.transform);
                TweenPosition _Tween = myEffect.GetComponent<TweenPosition>();

                // The marker starts parented to the previous row, at that row's position.
                myEffect.parent = _before;
                myEffect.position = _before.position;

                // One second later the marker moves under the current row and tweens from the
                // previous row's position to the current row's.
                KEngine.KAsync.Start().WaitForSeconds(1f).Then(delegate
                {
                    myEffect.parent = _next;
                    // Both endpoints are expressed in the new parent's local space. Each one sets
                    // the world position and then reads localPosition, which turns the previous
                    // and current rows' world positions into tween coordinates relative to the
                    // current row.
                    myEffect.position = _before.position;
                    _Tween.from = myEffect.localPosition;
                    myEffect.position = _next.position;
                    _Tween.to = myEffect.localPosition;

                    // The false argument rewinds the tween to its start point before Play runs it
                    // forward.
                    _Tween.ResetToBeginning(false);
                    ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/JieShu1");
                    _Tween.Play(true);
                    UICenter_Main.onCenter = ViewOnCenter;


                    // Input returns to every row only once the marker has started moving.
                    foreach (var item in ModuleManager.GetLadderDataModule().dicLadderResult)
                    {
                        int id = item.Value.LadderData.ID;
                        dicInstantItem[id].transform.GetComponent<BoxCollider>().enabled = true;
                    }
                });

            };
            // Starts the centring on the current tier. With the high spring this settles almost at
            // once and fires the onCenter handler above.
            UICenter_Main.CenterOn(dicInstantItem[ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID].transform);
        }).WaitForSeconds(3).Then(delegate
        {
            // Returns the centring spring to a normal value now that the scripted snap is done.
            UICenter_Main.springStrength = 8;
            Group_LadderReward.SetActive(true);
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/zhisheng_sound");

            // 监听宝箱界面关闭
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_CloseBoxView, On_CloseBoxView);

            // Fills the upper icon with the new tier and the lower icon with the tier one ID
            // lower, read through GetLadderDataAsID.
            Ladder_IP_Icon_Img_1_up.spriteName = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
            Ladder_IP_Icon_Img_2_up.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;

            Ladder_IP_Icon_Img_1.spriteName = ModuleManager.GetLadderDataModule().GetLadderDataAsID(ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID - 1).icon;
            Ladder_IP_Icon_Img_2.text = ModuleManager.GetLadderDataModule().GetLadderDataAsID(ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID - 1).icon_lv;


            // A null reward leaves the count labels and chest preview unchanged.
            Ladder_Reward ladderReward = ModuleManager.GetGameController.ladderUpReward;
            if (ladderReward != null)
            {
                Ladder_IP_Reward_Star_Num.text = string.Format("×{0}", ladderReward.gold.ToString());
                Ladder_IP_Reward_Diamond_Num.text = string.Format("×{0}", ladderReward.diamond.ToString());
            }

            // Returns the marker to the pool if the centre callback spawned one. The field is then
            // cleared so ViewClose does not despawn it a second time.
            if (myEffect != null)
            {
                PoolManager.instance.poolEffect.DoDeSpawn(myEffect);
            }
            myEffect = null;

            Box_Sheet1 box_Sheet1 = ZS_Entity<LocalModelManager>.GetEntity().GetBox_Sheet1ModelInstance().GetElementById(1);

            // The render texture is created on first use and kept for later opens.
            if (!box_renderTexDic.ContainsKey(1))
            {
                box_renderTexDic[1] = Camera_RenderTex.LoadRenderTex(Ladder_IP_Reward_Chest_Icon.transform);
            }
            // Shows the chest model from the reward and records its data through SaveBoxData.
            if (ladderReward != null)
            {
                ViewTools.ShowBox(Ladder_IP_Reward_Chest_Icon, Ladder_IP_Reward_Chest_Icon.transform, ladderReward.chest, box_renderTexDic[1]);
                ViewTools.SaveBoxData(ladderReward.chest);
            }

            // Clears the module's pending reward ID and type to -1 and turns off the main red
            // point, so this reward is not flagged again.
            ModuleManager.GetLadderDataModule().SetShowRewardID(-1);
            ModuleManager.GetLadderDataModule().SetShowRewardType(-1);
            ModuleManager.GetLadderDataModule().SetIsMainRedPoint(false);


        });
    }

    /// <summary>
    /// The earliest Time.time at which the next slide event may be sent.
    /// </summary>
    private float pTime;

    /// <summary>
    /// Sends the slide analytics event at most once every 2 seconds. For example, a centre at t=10
    /// sends it and sets pTime=12, a centre at t=11 is skipped, and one at t=12.5 sends again.
    /// </summary>
    public void ViewOnCenter(GameObject go)
    {
        if (Time.time > pTime)
        {
            pTime = Time.time + 2;
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Slide_LadderInstant);
        }
    }

    /// <summary>
    /// Returns any marker still out and removes the box-view listener that the reward step added.
    /// This keeps repeated opens from stacking listeners.
    /// </summary>
    public void ViewClose()
    {
        if (myEffect != null)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(myEffect);
        }
        myEffect = null;
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_CloseBoxView, On_CloseBoxView);
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {

    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {

    }

    private TweenElement te_effect;
    private Transform myEffect;



    /// <summary>
    /// Calls LadderUpResult before closing the view by its registered name,
    /// "LadderInstantViewModule".
    /// </summary>
    private void OnClick_Ladder_IP_BtnClose()
    {
        ModuleManager.GetGameController.LadderUpResult();
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("LadderInstantViewModule");
    }

    /// <summary>
    /// Runs when the box view closes. It swaps the reward panel for the close button, which is the
    /// only way out of this view.
    /// </summary>
    private void On_CloseBoxView(object mValue)
    {
        btn_Ladder_IP_BtnClose.gameObject.SetActive(true);
        Group_LadderReward.SetActive(false);
    }


    /// <summary>
    /// Opens the box view for the rank-up chest. It reads ladderUpReward.chest directly, so the
    /// reward must be set by the time OK is clicked.
    /// </summary>
    private void OnClick_Receive()
    {
        Ladder_Reward ladderReward = ModuleManager.GetGameController.ladderUpReward;
        ViewTools.OpenBoxView(false, ladderReward.chest);
    }

    /// <summary>
    /// Looks up BoxDataModule from the data system on every access, with nothing cached.
    /// </summary>
    private BoxDataModule BoxDM
    {
        get
        {
            return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
        }
    }

    #region 语言刷新
    public void OnLanguageChange()
    {
    }

    public void OnLanguageChange(LanguageType languageType)
    {

    }
    #endregion
}
