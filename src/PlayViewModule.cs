/*
 * Runs the play screen's HUD. ViewInit instantiates the play prefab, caches its named children
 * through a name-keyed dictionary, wires the fatigue button and subscribes handler methods to
 * EventDispatcher triggers. RegisterEvents separately subscribes OperateEvent to score,
 * wafting-score, star and diamond events on a ZS_EVENT_MANAGER. ViewOpen must run after ViewInit
 * because it reads the cached widgets to reset per-run state and to lay out ladder progress, level
 * progress, anchors and prop buttons for the current match type. During play the handlers update
 * labels, sliders, pooled buff icons and prop items, and some paths set Time.timeScale to 0 until
 * a later callback restores 1.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LocalModels.Bean;
using System.Linq;
using KEngine;

/// <summary>
/// 游戏界面视图
/// </summary>
public class PlayViewModule : ZS_VIEW_INTERFACE, ITutorialView,ZS_EVENT_EXECUTE
{
    /// <summary>
    /// Root of the instantiated prefab. It is null until ViewInit runs, and OperateEvent uses it to
    /// ignore events while the view is unbuilt or inactive.
    /// </summary>
    private GameObject m_gameobject;

    /// <summary>
    /// Maps each child object's name to the object, as built by ViewTools.collectAllGameObjects.
    /// ViewInit reads every entry with the indexer, so a name missing from the prefab throws
    /// KeyNotFoundException. InitProps also scans all values for prop items.
    /// </summary>
    private Dictionary<string, GameObject> m_gameobjectDic;

    UILabel ScoreLabel;
    UIPanel m_waftingPanel;
    TweenScale m_StarTween;
    UILabel m_starNum;

    /// <summary>
    /// Buff list last received from the register or cancel trigger. listBuffItem holds one pooled
    /// sprite per entry at the same index, and e_BuffUpdate depends on that pairing.
    /// </summary>
    List<BuffBase> listBuffBase;
    List<UISprite> listBuffItem = new List<UISprite>();

    GameObject group_doubleScore;
    GameObject group_Main_Ladder_Current;
    GameObject Group_LadderInfo;
    GameObject group_Main_Ladder_Target;

    GameObject Group_Clock;
   

    UISprite pic_Main_Ladder_IconBG_Current;
    UILabel pic_Main_Ladder_Icon_Current;
    UISprite pic_Main_Ladder_IconBG_Target;
    UILabel pic_Main_Ladder_Icon_Target;

    UISlider slider_Bar_Current;
    UISlider slider_Bar_Target;
    UISprite pic_Icon_Current;
    UISprite pic_Icon_Before;
    
    GameObject effect_Arrive;
    GameObject effect_jieshuan;
    UIPanel panel_LadderInfo;

    /// <summary>
    /// Each TweenElement field is passed into ViewTools.PlayTweenElement and overwritten with its
    /// return value, so the same handle is reused the next time that tween plays.
    /// </summary>
    TweenElement te_slider_Bar_Target;
    TweenElement te_Group_LadderInfo_Unselected;

    /// <summary>
    /// Pooled tip effect currently on screen. It is despawned before a new tip replaces it, and
    /// LadderResult_Step reads its group_Center child, so it must be set before that step runs.
    /// </summary>
    Transform _effect_NormalTxt;
    /// <summary>
    /// Makes the target-reached tween play at most once per run. ViewOpen resets it.
    /// </summary>
    bool haveShowAllCountEffect = false;
    UILabel lbl_Icon_Current_Progress;

    /// <summary>
    /// Filled in ViewInit with the group_Main_Ladder_Target TweenPosition whose trigger is
    /// _unSelect. If several match, the last one wins; if none match, it stays null.
    /// </summary>
    TweenPosition tweenPos_Unselt_gp0 = null;

    UISprite pic_rocket;

    TweenElement te_ArriveRocket = null;
    UILabel lbl_LadderTargetScore;
    private Transform pic_Icon_Current_ProgressBG;
    private GameObject effectParticle;

    TweenElement te_Group_LadderInfo_Respawn;

    private GameObject UIEffect_tongyong;

    private GameObject Group_AnchorTop;
    private GameObject Group_AnchorLeft;
    private GameObject Group_AnchorLevel;
    private GameObject Btn_InfiniteStart;
    private GameObject Group_AnchorTopLevel;
    private UISprite pic_Icon_Current_LevelInfo;
    UILabel lbl_Icon_Current_Progress_LevelInfo;
    UISlider LevelInfo_Bar_Current;

    UILabel lbl_ChapterName;
    UILabel lbl_LevelName;
    UIButton btn_Fatigue;
    UILabel lbl_FatigueTime;
    UILabel lblFatiguePoint;

    private GameObject groupCannonRotateGuide;
    private UILabel lblPromptUp;
    private UILabel lblPromotDown;

    TweenElement te_LevelTile;

    UIGrid Buff_Grid;

    /// <summary>
    /// Highest level-progress ratio reached in the current run. ViewOpen resets it to 0, and
    /// e_UpdateAllCount only raises it, so the bar does not move back when the player drops.
    /// </summary>
    float tempProcess = 0;

    private GameObject SkillPropsObj;

    private UILabel Label_DiamondCount;

    UILabel m_LevelNumberLabel;
    /// <summary>
    /// Prop buttons gathered by InitProps. The Contains check keeps an item from being added twice
    /// when the view opens again.
    /// </summary>
    List<Play_PropItem> PropList = new List<Play_PropItem>();

    #region 实现基类相关方法

    public GameDataModule GetGameDataModule
    {
        get
        {
            // Looks the module up on every access instead of caching it.
            return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }
    
    public GameObject ViewRootObj
    {
        get
        {
            return m_gameobject;
        }
    }

    /// <summary>
    /// 析构
    /// </summary>
    public void ViewDestory()
    { }

    /// <summary>
    /// 初始化
    /// </summary>
    public GameObject ViewInit()
    {
        // 初始化
        // 游戏界面 加载
        m_gameobject = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UIPlayUIView")) as GameObject;
        // Every later field lookup depends on this name map, so the prefab's child names must
        // match the keys used below.
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        ScoreLabel = m_gameobjectDic["ScoreLabel"].GetComponent<UILabel>();
        m_waftingPanel = m_gameobjectDic["WaftingPanel"].GetComponent<UIPanel>();

        m_StarTween = m_gameobjectDic["Star"].GetComponent<TweenScale>();
        m_starNum = m_gameobjectDic["StarNum"].GetComponent<UILabel>();
        Buff_Grid = m_gameobjectDic["Buff_Grid"].GetComponent<UIGrid>();
        
        group_doubleScore = m_gameobjectDic["group_doubleScore"];
        group_Main_Ladder_Current = m_gameobjectDic["group_Main_Ladder_Current"];
        
        pic_Main_Ladder_IconBG_Current = m_gameobjectDic["pic_Main_Ladder_IconBG_Current"].GetComponent<UISprite>();
        pic_Main_Ladder_Icon_Current = m_gameobjectDic["pic_Main_Ladder_Icon_Current"].GetComponent<UILabel>();
       
        pic_Main_Ladder_IconBG_Target = m_gameobjectDic["pic_Main_Ladder_IconBG_Target"].GetComponent<UISprite>();
        pic_Main_Ladder_Icon_Target = m_gameobjectDic["pic_Main_Ladder_Icon_Target"].GetComponent<UILabel>();

        Group_Clock = m_gameobjectDic["Group_Clock"];

        pic_Icon_Current = m_gameobjectDic["pic_Icon_Current"].GetComponent<UISprite>();
        pic_Icon_Before = m_gameobjectDic["pic_Icon_Before"].GetComponent<UISprite>();

        pic_Icon_Current_LevelInfo = m_gameobjectDic["pic_Icon_Current_LevelInfo"].GetComponent<UISprite>();
        lbl_Icon_Current_Progress_LevelInfo = m_gameobjectDic["lbl_Icon_Current_Progress_LevelInfo"].GetComponent<UILabel>();
        LevelInfo_Bar_Current= m_gameobjectDic["LevelInfo_Bar_Current"].GetComponent<UISlider >();
        slider_Bar_Current = m_gameobjectDic["LadderInfo_Bar_Current"].GetComponent<UISlider>();	
        // The target slider is bound to the object named LadderInfo_Bar_Before. ViewOpen fills it
        // with the history-score ratio.
        slider_Bar_Target = m_gameobjectDic["LadderInfo_Bar_Before"].GetComponent<UISlider>();
        
        // The same Group_LadderInfo object is used both as this UIPanel, whose depth
        // SetLadderInfoDepth changes, and as the GameObject below, which is toggled and tweened.
        panel_LadderInfo = m_gameobjectDic["Group_LadderInfo"].GetComponent<UIPanel>();

        effect_Arrive = m_gameobjectDic["UIEffect_tongyong"];
        effect_jieshuan = m_gameobjectDic["UIEffect_jieshuan"];
        Group_LadderInfo = m_gameobjectDic["Group_LadderInfo"];
        group_Main_Ladder_Target = m_gameobjectDic["group_Main_Ladder_Target"];
        lbl_Icon_Current_Progress= m_gameobjectDic["lbl_Icon_Current_Progress"].GetComponent<UILabel>();
        pic_rocket = m_gameobjectDic["pic_rocket"].GetComponent<UISprite>();
        lbl_LadderTargetScore= m_gameobjectDic["lbl_LadderTargetScore"].GetComponent<UILabel>();

        lbl_ChapterName = m_gameobjectDic["lbl_ChapterName"].GetComponent<UILabel>();
        lbl_LevelName = m_gameobjectDic["lbl_LevelName"].GetComponent<UILabel>();

        btn_Fatigue = m_gameobjectDic["btn_Fatigue"].GetComponent<UIButton>();
        // Clicking the fatigue button opens the fatigue dialog through WarningViewModule.
        btn_Fatigue.onClick.Add(new EventDelegate(OnClick_Fatigue));
        lbl_FatigueTime = m_gameobjectDic["lbl_FatigueTime"].GetComponent<UILabel>();

        lblFatiguePoint = m_gameobjectDic["FatigueNum"].GetComponent<UILabel>();

        pic_Icon_Current_ProgressBG = m_gameobjectDic["pic_Icon_Current_ProgressBG"].transform;

        effectParticle = m_gameobjectDic["Particle System"];
        Group_AnchorTop = m_gameobjectDic["AnchorTop"];
        Group_AnchorLeft = m_gameobjectDic["AnchorLeft"];
        Btn_InfiniteStart = m_gameobjectDic["Btn_InfiniteStart"];
        Group_AnchorLevel = m_gameobjectDic["AnchorLeft_Level"];
        Group_AnchorTopLevel = m_gameobjectDic["AnchorTop_Level"];
        SkillPropsObj = m_gameobjectDic["Skills props"];

        Label_DiamondCount = m_gameobjectDic["DiamondNum"].GetComponent<UILabel>();

        groupCannonRotateGuide = m_gameobjectDic["CannonRotateGuide"];
        lblPromotDown = m_gameobjectDic["lblPromptDown"].GetComponent<UILabel>();
        lblPromptUp = m_gameobjectDic["lblPromptUp"].GetComponent<UILabel>();

        // The cannon guide stays hidden until OpenCannonRotateGuide shows it.
        groupCannonRotateGuide.SetActive(false);
        TweenPosition[] tp = group_Main_Ladder_Target.GetComponents<TweenPosition>();
        // Scans every TweenPosition on the target group for the one triggered by _unSelect.
        for (int i = 0; i < tp.Length; i++)
        {
            if (tp[i].triggerType == TweentriggerType._unSelect)
            {
                tweenPos_Unselt_gp0 = tp[i];
            }
        }

        m_LevelNumberLabel = m_gameobjectDic["LevelNumberLabel"].GetComponent<UILabel>();

        #region 添加事件
        // These trigger listeners are added each time ViewInit runs. Unlike OperateEvent, the
        // handlers do not check whether the view is active.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffRegisterUI, e_BuffRegisterUI);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffCancellationUI, e_BuffCancellationUI);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffPause, e_BuffPause);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffUpdate, e_BuffUpdate);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshDoubleScore, e_RefreshDoubleScore);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_UpdateAllCount, e_UpdateAllCount);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_ArriveLadderTarget, e_ArriveLadderTarget);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_LadderTutorial_Step, e_LadderTutorial_Step);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OnOpenRespawnView, e_OnOpenRespawnView);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRespawn, OnRespawn);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_PlayerEMISSION, e_PlayerEMISSION);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RefreshFatigueCoolDown, RefreshFatigueCoolDown);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_fatiguePoint, OnRefresh_fatiguePoint);

        // On_PropState and On_RefreshRoleInCannon share OnPropEvents, which branches on the
        // payload's runtime type.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_PropState, OnPropEvents);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RefreshRoleInCannon, OnPropEvents);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_GuideProps, OnPropsGuide);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnPlayerDeath, OnPlayerDeath);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_Refresh_ToolsNum, OnRefreshCount);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RefreshPropsIcon, OnRefreshStartIcon);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_Refresh_SpeedSlow, On_Refresh_SpeedSlow);
        #endregion

        return m_gameobject;
    }

    /// <summary>
    /// 打开
    /// </summary>
    public void ViewOpen()
    {
        // Resets run state: the level-progress maximum, the respawn particle, two closed tweens,
        // the hidden ladder group and the once-per-run target flag.
        tempProcess = 0;
        effectParticle.SetActive(false);
        ExtendTools.TweenClose(pic_Icon_Current_ProgressBG);
        ExtendTools.TweenClose(lbl_LadderTargetScore.transform);
        Group_LadderInfo.SetActive(false);
        haveShowAllCountEffect = false;
        // Shows the history bar and marker again, since e_UpdateAllCount hides them once the score
        // passes the history score.
        ViewTools.setGameObjectActive(slider_Bar_Target.gameObject, true);
        ViewTools.setGameObjectActive(pic_Icon_Before.gameObject, true);
        // The int cast drops any fractional part of the score before it is displayed.
        ScoreLabel.text  = (int)GetGameDataModule.AllCount + "";
        lbl_LadderTargetScore.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore.ToString();
        
        SetStarNumber(LocalDatabase.StarCount);
        SetDiamondCount(GetGameDataModule.GetDiamond());
        // Clears wafting score labels and pooled buff icons left from the previous run.
        DestroyWafting();
        ClearBuffUIList();
        // The ladder group can only appear in Infinite mode when the ladder is unlocked and the
        // game data module allows ladder-up.
        if ((ModuleManager.GetGameController.m_mathchType == MatchType.Infinite && GameDataModule.IsUnlockGameLadder() && ModuleManager.GetGameDataModule().canOpenLadderUp))
        {
            bool _showStartUp = false;
            // The start-up intro only plays on a run that is not a respawn and when the ladder
            // element's IsShowStartUpEffect is false.
            if (!ModuleManager.GetGameDataModule().isRespawn && ModuleManager.GetLadderDataModule().LadderElement.IsShowStartUpEffect == false)
            {
                if (_effect_NormalTxt != null)
                {
                    PoolManager.instance.poolEffect.DoDeSpawn(_effect_NormalTxt);
                }

                _effect_NormalTxt = null;
                // The text for id 1159 has its XXXX placeholder replaced with the current ladder's
                // instantScore.
                _effect_NormalTxt = ViewTools.Tips_NormalTxt(LanguageManager.GetInfoByID(1159).Replace("XXXX", ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore.ToString()));

                Transform _group_Current = _effect_NormalTxt.Find("group_Current");
                Transform _group_Next = _effect_NormalTxt.Find("group_Next");
                
                // Flies the current ladder icon from the start view's ladder group to the tip's
                // group_Current, then on to the HUD's current slot. Half a second later, the next
                // ladder (ID + 1) flies from group_Next to the target slot.
                ViewTools.Tips_StarLadder(ModuleManager.GetLadderDataModule().LadderElement.LadderData, ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetLadderGroupPosition(), _group_Current.transform.position);
                ViewTools.Tips_StarLadder2(ModuleManager.GetLadderDataModule().LadderElement.LadderData, _group_Current.transform.position, group_Main_Ladder_Current.transform.position);
                KAsync.Start().WaitForSeconds(0.5f).Then(() =>
                {
                    ViewTools.Tips_StarLadder2(ModuleManager.GetLadderDataModule().GetLadderDataAsID(ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID + 1), _group_Next.transform.position, group_Main_Ladder_Target.transform.position);
                });
                _showStartUp = true;
            }

            // The ladder group stays off at the highest ladder or once the controller reports the
            // target as already reached.
            bool _activeLadder = !ModuleManager.GetLadderDataModule().LadderElement.IsHightLadder() && !ModuleManager.GetGameController.isArriveLadder;

            // 开始界面奖杯入场动画
            if (_activeLadder && !_showStartUp)
            {
                ExtendTools.TweenDelayPlus(Group_LadderInfo.transform, -2);
            }
            else
            {
                ExtendTools.TweenRecoveryDelay(Group_LadderInfo.transform);
            }

            // Activation waits one frame and uses the _activeLadder value captured above.
            KAsync.Start().WaitForFrames(1).Then(() =>
            {
                Group_LadderInfo.SetActive(_activeLadder);
            });
        }
        else
        {
            Group_LadderInfo.SetActive(false);
        }
        // 显示杯杯数据
        if (!ModuleManager.GetLadderDataModule().LadderElement.IsHightLadder())
        {
            // The casts give a fractional ratio. For example, a history score of 300 against an
            // instantScore of 1200 puts the bar at 0.25.
            slider_Bar_Target.value = (float)ModuleManager.GetGameDataModule().HistoryScore() / (float)ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore;
            slider_Bar_Current.value = ModuleManager.GetGameDataModule().AllCount / ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore;

            pic_Main_Ladder_IconBG_Current.spriteName = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;

            pic_Main_Ladder_Icon_Current.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;

            // The target slot shows the ladder entry with the next ID, fetched by
            // GetLadderDataAsID.
            Ladder_Ladder _LadderTarget = ModuleManager.GetLadderDataModule().GetLadderDataAsID(ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID + 1);
            pic_Main_Ladder_IconBG_Target.spriteName = _LadderTarget.icon;

            pic_Main_Ladder_Icon_Target.text = _LadderTarget.icon_lv;
        }

        pic_Icon_Current.spriteName = ModuleManager.GetRoleDataModule().GetCurrRole().roleData.icon;
        // The history marker uses the role icon name with a "_3" suffix and is only visible when a
        // history score above 0 exists.
        pic_Icon_Before.spriteName = string.Format("{0}_3", ModuleManager.GetRoleDataModule().GetCurrRole().roleData.icon);
        pic_Icon_Before.gameObject.SetActive(ModuleManager.GetGameDataModule().HistoryScore() > 0);
        // Both effects start on when the score already meets the ladder target at open.
        effect_Arrive.SetActive(ModuleManager.GetGameDataModule().AllCount >= ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore);
        effect_jieshuan.SetActive(ModuleManager.GetGameDataModule().AllCount >= ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore);

        // Left anchors are chosen by match type. The top anchors follow the match type only under
        // the NormalGame UI system and are otherwise both hidden.
        Group_AnchorLeft.SetActive(ModuleManager.GetGameController.m_mathchType == MatchType.Infinite);
        Group_AnchorLevel.SetActive(ModuleManager.GetGameController.m_mathchType == MatchType.Level);
        if (GameLauncher.instance.gameUISystem == UISystemType.NormalGame)
        {
            Group_AnchorTop.SetActive(ModuleManager.GetGameController.m_mathchType == MatchType.Infinite);
            Group_AnchorTopLevel.SetActive(ModuleManager.GetGameController.m_mathchType == MatchType.Level);
        }
        else
        {
            Group_AnchorTop.SetActive(false);
            Group_AnchorTopLevel.SetActive(false);
        }
        // The start button only shows in Level mode. e_PlayerEMISSION hides it on the first
        // launch.
        Btn_InfiniteStart.gameObject.SetActive(ModuleManager.GetGameController.m_mathchType == MatchType.Level);
        lbl_ChapterName.text = LanguageManager.GetInfoByID(ModuleManager.GetLevelDataModule().GetCurrentLevelElement().GetLevelName());
        // The XXXX placeholder in text id 1123 is replaced with the current level's index.
        lbl_LevelName.text = LanguageManager.GetInfoByID(1123).Replace("XXXX", ModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.index.ToString());
        pic_Icon_Current_LevelInfo.spriteName = ModuleManager.GetRoleDataModule().GetCurrRole().roleData.icon;
        LevelInfo_Bar_Current.value = 0;
        lbl_Icon_Current_Progress_LevelInfo.text = "0%";

        // With isDebugCannon set, StartGame fires the launch automatically.
        if (GameLauncher.instance.isDebugCannon)
        {
            ZS_CorController.CoroutineInit(ZS_CoroutineType.Box, StartGame());
        }
        InitProps();
        
        ADBannerManager.Instance.ShowBanner();

        // The clock stays hidden until On_Refresh_SpeedSlow sends true.
        Group_Clock.SetActive(false);
        // Writes the star label again directly, without the scale tween that SetStarNumber above
        // plays.
        m_starNum.text = string.Empty + LocalDatabase.StarCount;

        m_LevelNumberLabel.text = ModuleManager.GetGameDataModule().LevelDM.GetCurrentLevelIndex().ToString();
    }

    /// <summary>
    /// Waits 0.01 seconds, then sends an EMISSION event to the game controller through the event
    /// manager.
    /// </summary>
    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(.01f);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(GameEvent.GAME_CONTRROLER, PlayerType.EMISSION));
    }

    void e_LadderTutorial_Step(object mValue)
    {
        // Only step 1 acts: it despawns the tip effect. Other step indices are ignored.
        int _idx = (int)mValue;
        if (_idx == 1)
        {
            if (_effect_NormalTxt != null)
            {
                PoolManager.instance.poolEffect.DoDeSpawn(_effect_NormalTxt);
                _effect_NormalTxt = null;
            }
        }
    }

    void e_OnOpenRespawnView(object mValue)
    {
        // Turns the particle on and plays the ladder group's refresh tween. OnRespawn turns the
        // particle off again.
        effectParticle.SetActive(true);
        te_Group_LadderInfo_Respawn = ViewTools.PlayTweenElement(te_Group_LadderInfo_Respawn, Group_LadderInfo.transform, TweentriggerType._onRefresh);
    }

    /// <summary>
    /// 当总分Ok
    /// </summary>
    /// <param name="mValue"></param>
    void e_UpdateAllCount(object mValue)
    {

        // In Infinite mode progress is score against the ladder target. In Level mode it is the
        // player's height against the level length.
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Infinite)
        {
            if (!ModuleManager.GetLadderDataModule().LadderElement.IsHightLadder())
            {
                // Plays the target group's refresh tween once per run, the first time the score
                // reaches instantScore.
                if (haveShowAllCountEffect == false && ModuleManager.GetGameDataModule().AllCount >= ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore)
                {
                    haveShowAllCountEffect = true;
                    te_slider_Bar_Target = ViewTools.PlayTweenElement(te_slider_Bar_Target, group_Main_Ladder_Target.transform, TweentriggerType._onRefresh, 1);
                }
                slider_Bar_Current.value = ModuleManager.GetGameDataModule().AllCount / ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore;
                effect_jieshuan.SetActive(ModuleManager.GetGameDataModule().AllCount >= ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore);
                // The current-role icon hides once the target is reached.
                pic_Icon_Current.gameObject.SetActive(ModuleManager.GetGameDataModule().AllCount < ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore);

                // Once the score reaches the history score, the history bar and marker stay hidden
                // until the next ViewOpen.
                if (ModuleManager.GetGameDataModule().AllCount >= ModuleManager.GetGameDataModule().HistoryScore())
                {
                    ViewTools.setGameObjectActive(slider_Bar_Target.gameObject, false);
                    ViewTools.setGameObjectActive(pic_Icon_Before.gameObject, false);
                }

                // The ratio is clamped to 1, so a score beyond the target shows 100%. Rounding to
                // two places comes before scaling, so a ratio of 0.756 becomes 0.76 and shows as
                // 76%.
                float _tempProcess = ModuleManager.GetGameDataModule().AllCount / ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore;
                if (_tempProcess > 1)
                {
                    _tempProcess = 1;
                }
                lbl_Icon_Current_Progress.text = string.Format("{0}%", (Math.Round(_tempProcess, 2) * 100));
            }
        }
        else if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
        {
            if (PlayerController.instance != null)
            {
                // Progress is the player's y position divided by levelMeters. For example, y = 30
                // with levelMeters = 120 gives 0.25, and it is kept only if it is not below the
                // stored maximum.
                float _tempProcess = PlayerController.instance.transform.position.y / SceneController.instance.levelMeters;
                if (_tempProcess >= tempProcess)
                {
                    tempProcess = _tempProcess;
                }
                // The bar takes the stored maximum before the clamp to 1, so the clamp affects the
                // label and later comparisons.
                LevelInfo_Bar_Current.value = tempProcess;
                if (tempProcess > 1)
                {
                    tempProcess = 1;
                }
                lbl_Icon_Current_Progress_LevelInfo.text = string.Format("{0}%", (Math.Round(tempProcess, 2) * 100));
            }
            else
            {
                // With no player instance, the bar and label show zero, but the stored maximum is
                // kept.
                LevelInfo_Bar_Current.value = 0;
                lbl_Icon_Current_Progress_LevelInfo.text = "0%";
            }
        }

    }

    /// <summary>
    /// 刷新二倍得分
    /// </summary>
    /// <param name="mValue"></param>
    void e_RefreshDoubleScore(object mValue)
    {
        // The payload must be a boxed bool, otherwise the unboxing cast throws
        // InvalidCastException.
        bool _open = (bool)mValue;
        group_doubleScore.SetActive(_open);
    }

    void OnRespawn(object mValue)
    {
        // Resets respawn visuals and reinitialises every prop item with true, whereas InitProps
        // passes false.
        effectParticle.SetActive(false);
        ExtendTools.TweenClose(pic_Icon_Current_ProgressBG);
        for (int i = 0; i < PropList.Count; i++)
        {
            PropList[i].Init(true);
        }
    }

    /// <summary>
    /// 到达分数目标
    /// </summary>
    void e_ArriveLadderTarget(object mValue)
    {
        // Swaps any current tip for the effect variant of the same score text, runs the ladderUp
        // tutorial step if it is pending, then plays the result effects.
        if (_effect_NormalTxt != null)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(_effect_NormalTxt);
        }
        _effect_NormalTxt = null;

        _effect_NormalTxt = ViewTools.Tips_NormalTxt_Effect1(LanguageManager.GetInfoByID(1159).Replace("XXXX", ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore.ToString()));

        // 新手教程第3步
        bool _isDone = ModuleManager.GetLadderDataModule().GetLadderTask_isDone(LadderTask.ladderUp);
        // If the ladderUp task is not done, after 1.5 seconds the task step is shown and time is
        // frozen. LadderStart_ClickStep_3 marks the task done and restores timeScale to 1.
        if (_isDone == false)
        {
            KAsync.Start().WaitForSeconds(1.5f).Then(() =>
            {
                // The localized text holds a literal backslash-n sequence, which is turned into a
                // real line break here.
                ViewTools.Ladder_TaskStep(LanguageManager.GetInfoByID(1177).Replace("\\n", "\n"), 1, 0, (bool mBool) => { LadderStart_ClickStep_3(mBool); });
                Time.timeScale = 0f;
            });
        }

        LadderResult_Step();
    }

    private void LadderResult_Step()
    {
        #region 展示结算领奖杯的效果
        // 方法：结算领取杯杯的效果, 由集合点（杯杯结算大图在屏幕中上部）到 下一个杯杯 （下一个杯杯到 飞机身上）
        Transform _LadderNextIcon = _effect_NormalTxt.Find("group_Center");
        ViewTools.Tips_StarLadder_Effect(ModuleManager.GetLadderDataModule().GetLadderDataAsID(ModuleManager.GetLadderDataModule().LadderElement.LadderData.ID + 1),
            group_Main_Ladder_Target.transform.position, 
            _LadderNextIcon.position, 
            "UIEffect_StartGameLadder3");

        // Plays the ladder group's _unSelect tween.
        te_Group_LadderInfo_Unselected = ViewTools.PlayTweenElement(te_Group_LadderInfo_Unselected, Group_LadderInfo.transform, TweentriggerType._unSelect);
        #endregion

        // 火箭信息到飞机
        KAsync.Start().WaitForSeconds(.5f).Then(() =>
        {
            // The position is converted from world space under the UI camera to screen space and
            // then into world space under the main camera, so the pooled effect appears over the
            // HUD rocket icon. It then tweens to wherever the player is when the callback runs.
            Transform _t = PoolManager.instance.poolEffect.DoSpawn(GameEffect.Effect_Ladder_ArriveRocket, null);
            // 调整位置
            _t.position = Camera.main.ScreenToWorldPoint(GameLauncher.instance.uiCamera.WorldToScreenPoint(pic_rocket.transform.position));
            TweenPosition _tp = _t.GetComponent<TweenPosition>();
            _tp.from = _t.position;
            _tp.to = PlayerController.instance.transform.position;
            te_ArriveRocket = ViewTools.PlayTweenElement(te_ArriveRocket, _t, TweentriggerType._onRefresh);
        });


    }

    /// <summary>
    /// 新手教程第三步
    /// </summary>
    /// <param name="mValue">是否完成教程</param>
    private void LadderStart_ClickStep_3(bool mValue)
    {
        // Marks the ladderUp task as done and lifts the freeze set in e_ArriveLadderTarget.
        ModuleManager.GetLadderDataModule().SetLadderTask_isDone(LadderTask.ladderUp, true);
        Time.timeScale = 1f;
    }


    /// <summary>
    /// 玩家发射
    /// </summary>
    void e_PlayerEMISSION(object mValue)
    {
        // The level title tween plays only while the start button is still visible, which means on
        // the first launch. The button is then hidden.
        if (Btn_InfiniteStart.activeSelf)
        {
            te_LevelTile = ViewTools.PlayTweenElement_Once(te_LevelTile, Group_AnchorTopLevel.transform, TweentriggerType._selected);
        }
        
        ViewTools.setGameObjectActive(Btn_InfiniteStart, false);
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public void ViewClose()
    { }

    /// <summary>
    /// 获取视图名称
    /// </summary>
    /// <returns></returns>
    public string GetName()
    {
        return ViewNames.PLAY_VIEW;
    }

    #endregion

    #region 实现ZS_EVENT_EXECUTE接口方法
    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
        eventSystem.EventRegister(GameEvent.GAME_SCORE_UPDATE, this);
        eventSystem.EventRegister(GameEvent.ADD_WAFTING_SCORE, this);
        eventSystem.EventRegister(GameEvent.STAR_COUNT, this);
        eventSystem.EventRegister(GameEvent.DIAMOND_COUNT, this);
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        // Ignores events while the view is not built or is inactive.
        if (m_gameobject == null || m_gameobject.activeSelf == false)
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
            case GameEvent.GAME_SCORE_UPDATE:
                if (ScoreLabel != null)
                {
                    ScoreLabel.text = (int)GetGameDataModule.AllCount + "";
                }
                break;
            case GameEvent.ADD_WAFTING_SCORE:
                // Each case unboxes its payload to the expected type, and a mismatched payload
                // throws.
                WaftingScoreData _tempData = (WaftingScoreData)eventObject.m_eventObject;
                CreateWafting(_tempData);
                break;
            case GameEvent.STAR_COUNT:
                int _starCount = (int)eventObject.m_eventObject;
                SetStarNumber(_starCount);
                break;

            case GameEvent.DIAMOND_COUNT:
                int _dianCount = (int)eventObject.m_eventObject;
                SetDiamondCount(_dianCount);
                break;
        }
    }

    void RefreshFatigueCoolDown(object mObject)
    {
        // Shows minutes and seconds of the part under an hour. For example, 3725 seconds gives
        // (3725 % 3600) / 60 = 2 and 3725 % 60 = 5, so the label reads "02:05". The format uses
        // only arguments 1 and 2.
        int _leftTimer = (int)mObject;
        int time = _leftTimer;
        string _formatTime = string.Format("{1:d2}:{2:d2}", time / 3600, (time % 3600) / 60, time % 60);
        // The timer text is cleared when fatigue points are at or above the maximum.
        lbl_FatigueTime.text = ModuleManager.GetGameDataModule().FatiguePoint >= GameDefine.MaxFatiguePoint ? string.Empty : _formatTime;
    }

    /// <summary>
    /// 疲劳点数量
    /// </summary>
    /// <param name="mData"></param>
    void OnRefresh_fatiguePoint(object mData)
    {
        int _num = (int)mData;
        // Points above 0 are white and 0 or below are red, so 0 points renders
        // "[ff0000]0[ffffff]/" followed by the maximum in NGUI color markup.
        string _color = _num > 0 ? "[ffffff]" : "[ff0000]";
        lblFatiguePoint.text = string.Format("{0}{1}[ffffff]/{2}", _color, _num, GameDefine.MaxFatiguePoint);
    }

    void OnClick_Fatigue()
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<WarningViewModule>("WarningViewModule").DoOpenFatigue();
    }

    void e_BuffUpdate(object mValue)
    {
        // Each icon's fill is remaining time over max time, so 3 of 10 seconds gives 0.3.
        // listBuffBase is indexed by listBuffItem's index, which relies on both being built
        // together in SpawnBuffUIList.
        for (int i = 0; i < listBuffItem.Count; i++)
        {
            listBuffItem[i].fillAmount = listBuffBase[i].buffTime / listBuffBase[i].max_BuffTime;
        }
    }

    void e_BuffRegisterUI(object mValue)
    {
        // Register and cancel both rebuild all icons from the payload list. The as-cast leaves
        // null when the payload is another type.
        listBuffBase = mValue as List<BuffBase>;
        DeployBuff();
    }

    void ClearBuffUIList()
    {
        // Returns every icon to the effect pool before clearing the list.
        for (int i = 0; i < listBuffItem.Count; i++)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(listBuffItem[i].transform);
        }
        listBuffItem.Clear();
    }

    void SpawnBuffUIList()
    {
        // Spawns one pooled icon per buff under Buff_Grid and sets its icon and its
        // UIEffect_Buff_BG background from the buff. In Level mode the icon is hidden but still
        // stored, which keeps indices aligned with listBuffBase.
        for (int i = 0; i < listBuffBase.Count; i++)
        {
            Transform _trans = PoolManager.instance.poolEffect.DoSpawn(GameEffect.UIEffect_Buffer, Buff_Grid.transform);
            UISprite _sprite = _trans.GetComponent<UISprite>();
            _sprite.spriteName = listBuffBase[i].buffIcon;
            UISprite _sprite_bg = _sprite.transform.Find("UIEffect_Buff_BG").GetComponent<UISprite>();
            _sprite_bg.spriteName = listBuffBase[i].buffIcon_bg;
            listBuffItem.Add(_sprite);

            if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
            {
                _sprite.gameObject.SetActive(false);
            }
        }

        // Asks the grid to lay its children out again after the icon set changes.
        Buff_Grid.repositionNow = true;
    }

    void e_BuffCancellationUI(object mValue)
    {
        listBuffBase = mValue as List<BuffBase>;
        DeployBuff();
    }

    void DeployBuff()
    {
        ClearBuffUIList();
        SpawnBuffUIList();
    }

    void e_BuffPause(object mValue)
    {
    }

    void DestroyWafting()
    {
        // Destroys every wafting score label currently under the panel.
        WaftingScoreScript[] _list = m_waftingPanel.GetComponentsInChildren<WaftingScoreScript>();
        foreach (var _temp in _list)
        {
            _temp.DestroyLocal(0);
        }
    }

    void CreateWafting(WaftingScoreData data)
    {
        WaftingScoreScript.Builder(m_waftingPanel.transform, data);
    }

    void SetStarNumber(int number)
    {
        m_starNum.text = number + string.Empty;
        // Restarts the star scale tween from its beginning on each update.
        m_StarTween.ResetToBeginning(false);
        m_StarTween.PlayForward();
    }

    void SetDiamondCount(int count)
    {
        Label_DiamondCount.text = count + "";
    }

    public void SetLadderInfoDepth(int mDepth)
    {
        // Sets the draw depth of the ladder info panel so other views can layer it.
        panel_LadderInfo.depth = mDepth;
    }



    #endregion

    #region ITutorialView

    Play_PropItem pointToItem;
    public void SetTutorialItemData()
    {
        for (int i = 0; i < PropList.Count; i++)
        {
            // Finds the first prop whose parent object name matches the tutorial's first step
            // target. It raises the count when it is below the tutorial's itemCount, passing the
            // difference to SetPropCount; for example, 1 owned and 3 needed passes 2. It then
            // refreshes counts, shows the mask and fires On_GuideProps, which OnPropsGuide handles
            // to unlock that prop.
            if (PropList[i].transform.parent.name == TutorialManager.instance.GetTutorialItem.stepList[0].PointToObjName)
            {
                pointToItem = PropList[i];
                int count = ModuleManager.GetPropsDataModule().GetPropCount(pointToItem.PType);
                if (count < TutorialManager.instance.GetTutorialItem.itemCount)
                {
                    ModuleManager.GetPropsDataModule().SetPropCount(pointToItem.PType, TutorialManager.instance.GetTutorialItem.itemCount - count);
                }
                OnRefreshCount(null);


                TutorialManager.instance.getTutorialView().showMask();
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_GuideProps, pointToItem.PType);
                break;
            }
        }
    }

    #endregion
    #region 道具相关

    void InitProps()
    {
        // The prop bar is shown only when isOpenCustomspass is set and the match is not Infinite.
        // In both of those cases, every collected object carrying a Play_PropItem is initialised
        // and registered.
        if (GameLauncher.instance.isOpenCustomspass)
        {
            if (ModuleManager.GetGameController.m_mathchType == MatchType.Infinite)
            {
                SkillPropsObj.SetActive(false);
            }
            else
            {
                SkillPropsObj.SetActive(true);
            }
            foreach (GameObject o in m_gameobjectDic.Values)
            {
                Play_PropItem item = o.GetComponent<Play_PropItem>();
                if (item != null)
                {
                    item.Init(false);
                    if (!PropList.Contains(item))
                    {
                        PropList.Add(item);
                    }
                }
            }
        }
        else
        {
            SkillPropsObj.SetActive(false);
        }
    }
    /// <summary>
    /// 
    /// 发射及道具影响的事件
    /// </summary>
    /// <param name="mData">发射者：角色TRUE/道具FALSE，</param>
    void OnPropEvents(object mData)
    {
        // A bool payload goes to every item. A KeyValuePair payload maps the buff type to a prop
        // type and sends its flag only to items of that type. Any other payload is ignored.
        if (mData is bool)
        {
            foreach (Play_PropItem item in PropList)
            {
                item.OnPropEvent((bool)mData);
            }
        }
        if (mData is KeyValuePair<BuffBase, bool>)
        {
            KeyValuePair<BuffBase, bool> data = (KeyValuePair<BuffBase, bool>)mData;
            var type = PropsDataModule.GetInstance.SwitchProp(data.Key.buffType);
            foreach (Play_PropItem item in PropList)
            {
                if (item.PType == type)
                {
                    item.OnUsingEvent(data.Value);
                }
            }
        }
    }

    void OnPropsGuide(object mData)
    {
        // Unlocks only the items whose type matches the payload. OnPlayerDeath locks all of them.
        if (mData is PropsDataModule.PropType)
        {
            foreach (Play_PropItem item in PropList)
            {
                if (item.PType == (PropsDataModule.PropType)mData)
                {
                    item.OnLockedEvent(false);
                }
            }
        }
    }

    void OnPlayerDeath(object mData)
    {
        foreach (Play_PropItem item in PropList)
        {
            item.OnLockedEvent(true);
        }
    }
    /// <summary>
    /// 刷新道具数量
    /// </summary>
    /// <param name="mData"></param>
    void OnRefreshCount(object mData)
    {
        foreach (Play_PropItem item in PropList)
        {
            item.OnRefreshCount();
        }
    }

    void OnRefreshStartIcon(object mData)
    {
        foreach (Play_PropItem item in PropList)
        {
            // Requires a bool payload for every item.
            item.OnRefreshStartIcon((bool)mData);
        }
    }
    #endregion
    #region 引导调节炮口 大江大河特别
    public void OpenCannonRotateGuide(ZSBoomAbstract cannon, int index)
    {
        // Index 0 shows the down prompt and any other index shows the up prompt. Time is frozen
        // until CloseCannonRotateGuide restores a timeScale of 1.
        if (index == 0)
        {
            lblPromotDown.gameObject.SetActive(true);
            lblPromptUp.gameObject.SetActive(false);
        }
        else
        {
            lblPromotDown.gameObject.SetActive(false);
            lblPromptUp.gameObject.SetActive(true);
        }
        groupCannonRotateGuide.SetActive(true);
        Time.timeScale = 0f;
        Debug.Log("BBBBBBB" + index);
    }
    public void CloseCannonRotateGuide()
    {
        Time.timeScale = 1f;
        groupCannonRotateGuide.SetActive(false);
    }

    void On_Refresh_SpeedSlow(object mData)
    {
        // True shows the clock and false hides it. A non-bool payload throws.
        bool _show = (bool)mData;
        ViewTools.setGameObjectActive(Group_Clock, _show);
    }


    #endregion
}
