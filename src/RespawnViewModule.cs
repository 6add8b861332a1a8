/*
 * Builds and runs the respawn screen shown when a run ends. ViewInit instantiates the prefab once,
 * caches its widgets by child name and wires the buttons. ViewOpen resets per-run state and starts
 * a seven-second countdown coroutine. The Deploy methods, called from other code, choose which
 * respawn options appear and send analytics. When the countdown runs out or Skip is pressed,
 * DoSkip closes the view and ends the game. A rewarded video, a successful diamond payment or the
 * skill button all lead to DoRespawn, which uses the shared isClickRespawn latch so only the first
 * request is acted on.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using KEngine;
/// <summary>
/// Respawn View的展示模块
/// </summary>
/// 
public class RespawnViewModule : ZS_VIEW_INTERFACE, ILanguage,ZS_EVENT_EXECUTE
{
    #region RespawnView主界面
    private GameObject m_gameobject;
    /// <summary>
    /// Maps child object names to GameObjects and is filled in ViewInit. Every lookup below uses
    /// the dictionary indexer, so each name key must exist in the prefab or the lookup throws
    /// KeyNotFoundException.
    /// </summary>
    private  Dictionary<string, GameObject> m_gameobjectDic;

    private UISprite pic_Respawn;
    private UILabel lbl_TryAgain;
    private UILabel lbl_Score;
    private UILabel lbl_Hint;
    private UILabel lbl_Stat;
    TweenPosition m_ZheDang;

    private GameObject group_Video;
    private UIButton group_Gold;
    private UIButton group_Skill;
    private UILabel lbl_Gold;
    private UISprite sprite_icon_gold;
    UISprite star_NotGold;
    private UILabel lbl_NotGold;
    private UILabel lbl_Above;
    /// <summary>
    /// 合理ID配置
    /// </summary>
    private const int is_ShowVideo = 1;
    private const int is_ShowGold = 2;
    private int is_SwitchShow = 0;
    /// <summary>
    /// Diamond price of a respawn. DeployGold resets it or raises it, and OnClick_Gold charges it.
    /// </summary>
    private int const_GoldRespawn;

    TweenScale tweenScaleSkip;
    private UISprite timeSprite;
    private UISprite timeSprite1;
    private UILabel lbl_RespawnTime;


    UILabel starNum;
    UILabel diamonNum;


    TweenElement te_Time;

    UIButton btn_BG;

    /// <summary>
    /// Fetches the game data module from the data system on every call; nothing is cached.
    /// </summary>
    public GameDataModule GetGameDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    public GameState GetGameState
    {
        get
        {
            return ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME);
        }
    }

    /// <summary>
    /// 销毁界面
    /// </summary>
    public void ViewDestory()
    {
    }

    /// <summary>
    /// 初始化一个界面对象
    /// </summary>
    public GameObject ViewInit()
    {
        // All widget fields are looked up from this instance, so ViewInit must run before ViewOpen
        // or any Deploy method touches them.
        m_gameobject = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UIRespawnUIView"));

        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        pic_Respawn = m_gameobjectDic["Pic_Respawn"].GetComponent<UISprite>();
        lbl_TryAgain = m_gameobjectDic["lbl_TryAgain"].GetComponent<UILabel>();
        lbl_Score = m_gameobjectDic["lbl_Score"].GetComponent<UILabel>();
        lbl_Hint = m_gameobjectDic["lbl_Hint"].GetComponent<UILabel>();
        lbl_Stat = m_gameobjectDic["lbl_Stat"].GetComponent<UILabel>();
        timeSprite = m_gameobjectDic["timeSprite"].GetComponent<UISprite>();
        timeSprite1 = m_gameobjectDic["timeSprite1"].GetComponent<UISprite>();
        starNum = m_gameobjectDic["starNum"].GetComponent<UILabel>();
        diamonNum = m_gameobjectDic["DiamondNum"].GetComponent<UILabel>();

        btn_BG = m_gameobjectDic["BG"].GetComponent<UIButton>();
        btn_BG.onClick.Add(new EventDelegate(OnClick_BG));

        m_ZheDang = m_gameobjectDic["Pic_Respawn"].GetComponent<TweenPosition>();

        //广告按钮
        ViewTools.subscribeButtonEvent(m_gameobjectDic["Btn_AD"], new EventDelegate(OnClick_Respawn));
        // Btn_AD starts the rewarded video and Btn_Skip ends the run. Btn_AD is also kept as
        // group_Video so ViewOpen and DeploySkill can show or hide it.
        ViewTools.subscribeButtonEvent(m_gameobjectDic["Btn_Skip"], new EventDelegate(OnClick_Skip));
        //技能复活
        group_Skill = m_gameobjectDic["Btn_Skill"].GetComponent<UIButton>();
        group_Skill.onClick.Add(new EventDelegate(OnClick_SkillRespawn));
        group_Video = m_gameobjectDic["Btn_AD"];
        group_Gold = m_gameobjectDic["Btn_Gold"].GetComponent<UIButton>();
        group_Gold.onClick.Add(new EventDelegate(OnClick_Gold));
        lbl_Gold = m_gameobjectDic["lbl_Gold"].GetComponent<UILabel>();
        lbl_NotGold = m_gameobjectDic["lbl_NotGold"].GetComponent<UILabel>();
        this.tweenScaleSkip = m_gameobjectDic["Btn_Skip"].GetComponent<TweenScale>();

        lbl_Above = m_gameobjectDic["lbl_Above"].GetComponent<UILabel>();



        lbl_RespawnTime = m_gameobjectDic["lbl_RespawnTime"].GetComponent<UILabel>();



        sprite_icon_gold = m_gameobjectDic["sprite_icon_Gold"].GetComponent<UISprite>();
        star_NotGold = m_gameobjectDic["star_NotGold"].GetComponent<UISprite>();


        // Each refresh subscribes first and then pushes the current value once, so the star and
        // diamond labels are correct before any event fires.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshStar, OnRefreshStar);
        OnRefreshStar(LocalDatabase.StarCount);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, Refresh_diamond);
        Refresh_diamond(ModuleManager.GetGameDataModule().GetDiamond());

        return m_gameobject;
    }

    /// <summary>
    /// 游戏界面隐藏回调
    /// </summary>
    public void On_ApplicationPause(object mValue)
    {
        // The payload is a bool visibility flag. When the app goes hidden, the countdown is
        // removed and started again from seven seconds. isClickRespawn is also cleared so the
        // player may choose a respawn option again.
        bool isVisible = (bool)mValue;
        if (!isVisible)
        {
            ZS_CorController.RemoveCoroutine(ZS_CoroutineType.RESPAWN_TIME);
            isClickRespawn = false;
            ZS_CorController.CoroutineInit(ZS_CoroutineType.RESPAWN_TIME, YieldShowRespawn());
        }
    }

    /// <summary>
    /// 打开一个界面
    /// </summary>
    public void ViewOpen()
    {
       

        // Clears state left over from an earlier opening: a video in flight, the shortage warning
        // and the respawn latch.
        isPlayingVideo = false;
        if (lbl_NotGold != null)
        { lbl_NotGold.gameObject.SetActive(false); }

        isClickRespawn = false;

        is_SwitchShow = 0;

        // isAddViewVideo stops the pause and video callbacks from being subscribed twice when
        // ViewOpen runs again without a ViewClose in between. ViewClose removes both callbacks and
        // clears the flag.
        if (!isAddViewVideo)
        {
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ApplicationPause, On_ApplicationPause);
            isAddViewVideo = true;
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }


        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_OnOpenRespawnView, null);

        // The countdown is registered under RESPAWN_TIME, which is the key every other method uses
        // to cancel it.
        ZS_CorController.CoroutineInit(ZS_CoroutineType.RESPAWN, WaitOnOpen());

        ZS_CorController.CoroutineInit(ZS_CoroutineType.RESPAWN_TIME, YieldShowRespawn());

       

        //倒计时
        te_Time = ViewTools.PlayTweenElement(te_Time, lbl_RespawnTime.transform, TweentriggerType._onRefresh, 0);

        lbl_TryAgain.text = LanguageManager.GetInfoByID(28);
        this.m_ZheDang.ResetToBeginning(false);
        lbl_Score.text = "" + (int)ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;
        int historyFenshu = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).HistoryScore();
        int currentScore = (int)ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;
        // The ratio of the current score to the best score picks the text. For example, best 1000
        // and current 800 gives 0.8, which is inside [0.7, 1.0), so lbl_Stat shows 200. Above the
        // record, lbl_Stat is cleared. A tie gives 1.0 and falls to the last branch, where
        // lbl_Stat keeps its old text. Every branch hides lbl_Hint.
        if (currentScore / (float)historyFenshu >= 0.7f && currentScore / (float)historyFenshu < 1.0f)
        {
            lbl_Hint.gameObject.SetActive(false);
            lbl_Score.gameObject.SetActive(true);           
            lbl_Hint.text = LanguageManager.GetInfoByID(1033);
            lbl_Stat.text = "" + (historyFenshu - currentScore);
        }
        else if (currentScore > historyFenshu)
        {
            lbl_Hint.gameObject.SetActive(false);
            lbl_Score.gameObject.SetActive(true);        
            lbl_Stat.text = string.Empty;
        }
        else
        {
            lbl_Hint.gameObject.SetActive(false);
            lbl_Score.gameObject.SetActive(true);           
        }

        // The diamond and skill buttons start hidden; only DeployGold or DeploySkill show them
        // again.
        group_Gold.gameObject.SetActive(false);
        group_Skill.gameObject.SetActive(false);

        lbl_NotGold.GetComponent<TweenAlpha>().ResetToBeginning(false);
        // Alpha is forced to zero so the warning starts invisible after its tween reset.
        lbl_NotGold.color = new Color(lbl_NotGold.color.r, lbl_NotGold.color.g, lbl_NotGold.color.b, 0);

        if (tweenScaleSkip != null)
        {
            tweenScaleSkip.ResetToBeginning(false);
            tweenScaleSkip.Play(true);
        }
        // The video button shows only when GameDataModule allows a video respawn. The diamond
        // button then sits at x -120 beside it, or at x 0 when it is alone.
        group_Video.SetActive(GameDataModule.IsCanVideoRespawn());

        float _x = GameDataModule.IsCanVideoRespawn() ? -120 : 0;
        group_Gold.transform.localPosition = new Vector3(_x, group_Gold.transform.localPosition.y, group_Gold.transform.localPosition.z);
        // After one frame, the play view's ladder info is set one depth above this panel.
        KAsync.Start().WaitForFrames(1).Then(() =>
        {
            int mDepth = m_gameobject.GetComponent<UIPanel>().depth + 1;
            ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).SetLadderInfoDepth(mDepth);
        });

      // This line has the final say on the score label: whatever the branches above set, it stays
      // visible only in the Infinite match type.
      lbl_Score.gameObject.SetActive(ModuleManager.GetGameController.m_mathchType == MatchType.Infinite);
    }

    private void OnRefreshStar(object mValue)
    {
        // The payload must be a boxed int; any other type throws InvalidCastException on this
        // cast.
        int value = (int)mValue;
        starNum.text = value.ToString();
    }
    private void Refresh_diamond(object mValue)
    {
        int value = (int)mValue;
        diamonNum.text = value.ToString();
    }

    /// <summary>
    /// Records the video mode and sends analytics only; the video button's visibility is decided in
    /// ViewOpen. The same score-ratio test picks an extra event, and SHOWRESPAWN is sent in every
    /// case.
    /// </summary>
    public void DeployVideo()
    {
        is_SwitchShow = is_ShowVideo;
        int historyFenshu = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).HistoryScore();
        int currentScore = (int)ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;
        if (currentScore / (float)historyFenshu >= 0.7f && currentScore / (float)historyFenshu < 1.0f)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.fuhuoUI2);
        }
        else if (currentScore > historyFenshu)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.fuhuoUI);
        }
        
        UmengUtils.m_builder.SendMessageByID(GAEventType.SHOWRESPAWN);
    }
    /// <summary>
    /// Shows the free skill respawn and hides the video option.
    /// </summary>
    public void DeploySkill()
    {
        group_Skill.gameObject.SetActive(true);
        group_Video.SetActive(false);
    }
    /// <summary>
    /// is_SwitchShow ends as is_ShowGold because DeployGold runs second.
    /// </summary>
    public void DeployVideoAndGold(int mRespawnTimes)
    {
        DeployVideo();
        DeployGold(mRespawnTimes);
    }
    public void DeployGold(int mRespawnTimes)
   {
        is_SwitchShow = is_ShowGold;
        int historyFenshu = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).HistoryScore();
        int currentScore = (int)ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;
        if (currentScore / (float)historyFenshu >= 0.7f && currentScore / (float)historyFenshu < 1.0f)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.jinbiUI2);
        }
        else if (currentScore > historyFenshu)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.jinbiUI);
        }
        
        UmengUtils.m_builder.SendMessageByID(GAEventType.tanchujinbi);
        this.group_Gold.gameObject.SetActive(true);
        // Price trace: mRespawnTimes 0 sets the price to 5. A later call with 1 makes 10, and
        // another with 2 makes 15. The increase builds on the value kept on this instance from the
        // previous call.
        if (mRespawnTimes < 1)
        {
            const_GoldRespawn = 5;
        }
        else
        {
            const_GoldRespawn += 5;
        }
        lbl_Gold.text = string.Format("-{0}", const_GoldRespawn);
        sprite_icon_gold.spriteName = "jineng_zuanshi";
        star_NotGold.spriteName = "jineng_zuanshi";
        // When the diamond balance is below the price, the game controller's isShowViewGold flag
        // is raised, and the button stays visible.
        if (GetGameDataModule().GetDiamond() < const_GoldRespawn)
        {
            GetGameState.GetGameController.isShowViewGold = true;
        }
    }

    /// <summary>
    /// 关闭一个界面
    /// </summary>
    public void ViewClose()
    {
        // Undoes ViewOpen's subscriptions, stops sound and cancels the countdown, so the countdown
        // cannot call DoSkip after the view has closed.
        if (isAddViewVideo)
        {
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_ApplicationPause, On_ApplicationPause);
            isAddViewVideo = false;
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }
        ZS_AudioController.Instantiate().StopSound();     
        ZS_CorController.RemoveCoroutine(ZS_CoroutineType.RESPAWN_TIME);
    }

    /// <summary>
    /// 等待界面展示完全
    /// </summary>
    private IEnumerator WaitOnOpen()
    {
        // Restarts every TweenScale under the view from its beginning, including the Skip button's
        // tween.
        TweenScale[] _tweeners = m_gameobject.GetComponentsInChildren<TweenScale>();
        for (int i = 0; i < _tweeners.Length; i++)
        {
            _tweeners[i].ResetToBeginning(false);
            _tweeners[i].PlayForward();
        }
        yield return new WaitForEndOfFrame();
    }

    //等待倒计时展示完全
    private IEnumerator YieldShowRespawn()
    {
        // The countdown starts at 7 seconds. Each frame subtracts Time.deltaTime, shows the whole
        // seconds truncated, and drains both fill sprites by the fraction left. For example, at
        // 3.6 the label reads 3 and the fill is about 0.51. At zero or below, the run ends through
        // DoSkip.
        _waitTime = 7;
        while (_waitTime > 0)
        {
            _waitTime -= Time.deltaTime;
            int _waitTime_I = (int)_waitTime;
            lbl_RespawnTime.text = _waitTime_I.ToString();
            timeSprite.fillAmount = _waitTime / 7;
            timeSprite1.fillAmount = _waitTime / 7;
            yield return new WaitForEndOfFrame();
        }
        DoSkip();
    }

    /// <summary>
    /// Seconds left on the countdown. The gold and video handlers ignore presses once it drops
    /// below 0.1.
    /// </summary>
    private float _waitTime;

    /// <summary>
    /// 跳过
    /// </summary>
    private void DoSkip()
    {
        // The countdown is cancelled first so it cannot call DoSkip a second time. The view then
        // closes and the game ends with GameType.OVER.
        ZS_CorController.RemoveCoroutine(ZS_CoroutineType.RESPAWN_TIME);
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.RESPAWN);
        ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.DoOver(GameType.OVER);
    }

    /// <summary>
    ///应用层 复活
    /// </summary>
    private void DoRespawn()
    {
        // isClickRespawn latches the first respawn request. Later calls return at once until
        // ViewOpen or an app pause clears it.
        if (!isClickRespawn)
        {
            isClickRespawn = true;
            ZS_CorController.RemoveCoroutine(ZS_CoroutineType.RESPAWN_TIME);
            // Two five-frame waits split the work. First the game controller tears down the
            // current run. Five frames later, the views switch, the game restarts and the
            // controller's DoRespawn runs.
            KAsync.Start().WaitForFrames(5).Then(() =>
            {
                ModuleManager.GetGameController.RespawnDestroyController();
            })
            .WaitForFrames(5).Then(() =>
            {
                EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRespawn, null);
                // The countdown is cancelled again because an app pause during the ten-frame wait
                // restarts it.
                ZS_CorController.RemoveCoroutine(ZS_CoroutineType.RESPAWN_TIME);

                ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.RESPAWN);
                ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.REPORT_VIEW);
                
                ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.GAME_START_VIEW);

                ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).SetActiveLogo(false);
                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EventType.StartGame, CameraSizeType.START));
                ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
                EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshMainViewUI, false);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShowProp, true);
                ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.DoRespawn();

            });                  
        }
    }

    private bool isPlayingVideo = false;
    private bool isAddViewVideo = false;
    /// <summary>
    /// 部署复活视频广告按钮状态
    /// </summary>
    private void DeployVideoBtn()
    {
        bool checkAdsState = false;
        checkAdsState = IronSourceEvents.Instance.isReadyVideoAd();

        bool isCanGetReward = GetGameDataModule().AllCount >= 15 && checkAdsState;

    }
    /// <summary>
    /// 观看视频成功回到后，再次检测页面展示
    /// </summary>
    private void OnViewVideo(object mValue)
    {
        // A null result is ignored. Only VideoCallBack.Reward grants the respawn; any other result
        // just clears isPlayingVideo so the button can be tapped again.
        if (mValue == null)
        {
            return;
        }
        isPlayingVideo = false;
        VideoCallBack _type = (VideoCallBack)mValue;
        if (_type == VideoCallBack.Reward)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.VIEWRESPAWNADS);
            int historyFenshu1 = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).HistoryScore();
            int currentScore1 = (int)ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;
            if (currentScore1 / (float)historyFenshu1 >= 0.7f && currentScore1 / (float)historyFenshu1 < 1.0f)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.fuhuoOK2);
            }
            else if (currentScore1 > historyFenshu1)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.fuhuoOK);
            }
            // After the respawn is queued, an interstitial is loaded and the video respawn is
            // recorded on GameDataModule.
            DoVideoReward();
            UmengUtils.m_builder.SendMessageByID(GAEventType.Revive_VIDEO);
            IronSourceEvents.Instance.LoadInterstitial();
            GetGameDataModule().isRespawnVideo = true;
            GameDataModule.VideoRespawnOnce();

        }
    }

    private void DoVideoReward()
    {
        DoRespawn();
    }

    #endregion


    public string GetName()
    {
        return ViewNames.RESPAWN;
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {

    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {

    }
    bool isClickRespawn = false;
    void OnClick_Gold()
    {

        // Ignored once a respawn is under way or the countdown has almost run out. The price is
        // passed to DoConsumption as a negative amount.
        if (isClickRespawn || this._waitTime < 0.1f)
            return;
        UmengUtils.m_builder.SendMessageByID(GAEventType.dianjijinbi);
        GetGameState.GetGameController.isShowViewGold = true;
        // DoConsumption reports through this callback. On failure, the warning label is shown,
        // fades and moves, hides itself when its alpha tween ends, and a fail sound plays.
        ViewTools.DoConsumption(-1 * const_GoldRespawn, CurrencyType.Diamonds, (suss) =>
        {
            if (suss)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Revive_Diamond, const_GoldRespawn.ToString());
                DoRespawn();
            }
            else
            {
                this.lbl_NotGold.gameObject.SetActive(true);
                ExtendTools.TweenAlphaPlay(this.lbl_NotGold.transform, true, new EventDelegate(() =>
                {
                    this.lbl_NotGold.gameObject.SetActive(false);
                }), true);
                ExtendTools.TweenPosPlay(this.lbl_NotGold.transform, true, null);

                ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/unLockFail");
            }
        });

    }


    void OnClick_BG()
    {
       
    }
    void OnClick_SkillRespawn()
    {
        // This handler does not check the countdown; DoRespawn's own latch still blocks repeats.
        UmengUtils.m_builder.SendMessageByID(GAEventType.Revive_Free);
        DoRespawn();

    }
    void OnClick_Respawn()
    {
        // isPlayingVideo blocks a second tap while an ad is showing; OnViewVideo or ViewOpen
        // clears it.
        if (isClickRespawn || isPlayingVideo || this._waitTime < 0.1f)
            return;

        UmengUtils.m_builder.SendMessageByID(GAEventType.dianjishipinfuhuo);
        //判断网络连接监测
        if (ViewTools.ShowConnectTips())
        {
            return;
        }

        // If an ad is ready, the countdown is stopped so it cannot end the run during playback,
        // and the ad is shown. Otherwise text 1002 is shown and the countdown keeps running.
        bool isVideo = IronSourceEvents.Instance.isReadyVideoAd();
        isPlayingVideo = isVideo;
        if (isVideo)
        {
            ZS_CorController.RemoveCoroutine(ZS_CoroutineType.RESPAWN_TIME);
            IronSourceEvents.Instance.showVideoAD();
        }

        if (!isVideo)
        {
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1002));
        }
    }
    void OnClick_Skip()
    {

        // Skip ends the run at once, with no latch or countdown check.
        DoSkip();
    }



    public void OnLanguageChange(LanguageType languageType)
    {
        
    }
}
