/*
 * Drives the end-of-round results panel. ViewInit runs once: it resolves every widget by its
 * object name from the scoreUI hierarchy and wires clicks and long-lived event listeners. ViewOpen
 * runs on every opening and fills in the score, level progress, ladder rank and the state of the
 * timed gift-pack button. It also calls SwitchTips, which fills a single promotional slot and
 * records its choice in tipsType, a value the later video and purchase callbacks depend on. Every
 * exit button ends in OnRestartGame, which swaps this view for the start view and plays the fly-in
 * animations that SwitchTips prepared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using KEngine;
using LocalModels.Bean;
using UnityEngine;

/// <summary>
/// Registered as the report view. Besides the view callbacks, OperateEvent reacts only to
/// LANGUAGE_CHANGE, and only after ViewInit has set m_gameobject.
/// </summary>
public class ReportViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    /// <summary>
    /// Holds the promotional slot SwitchTips last filled, and DoVideoReward pays out only when it
    /// is GoldViewVideo. ViewOpen does not reset it, and SwitchTips overwrites it only when a
    /// candidate succeeds, so an older value can carry over between rounds.
    /// </summary>
    private ReportShowType tipsType = ReportShowType.NON;
    /// <summary>
    /// Sets the reward for the next completed video, either 200 stars or 5 diamonds.
    /// DeployGoldViewVideo rerolls it only when a video is ready; otherwise the previous choice
    /// stays and still drives the button label.
    /// </summary>
    private VedioRewardType vedioType = VedioRewardType.Gold;
    /// <summary>
    /// Blocks repeated taps on the reward button. OnClick_RewarGold sets it, and it is cleared
    /// again only by DeployGoldViewVideo or DeployShieldViewVideo.
    /// </summary>
    private bool alreadyViewVideo;
    /// <summary>
    /// Set from outside the class. When it is true, ViewOpen writes the labels directly and skips
    /// SetData and LadderNext, then sets it back to false, so it affects exactly one opening.
    /// </summary>
    public static bool cantSaveData = false;

    #region 游戏对象

    public GameObject Score;
    private GameObject newbest;
    private GameObject m_gameobject;
    public UILabel ScoreNumber;
    private UILabel BestNumber;
    private UISprite Restart;
    private GameObject btn_Home;
    private GameObject btn_Next;
    private GameObject m_effectStarUI;

    /// <summary>
    /// Maps object names to objects and is built once in ViewInit. Every lookup uses a literal name
    /// and throws if the prefab lacks that object, except the optional group_Empty_n children,
    /// which are checked with ContainsKey first.
    /// </summary>
    private Dictionary<string, GameObject> m_gameobjectDic;
    /// <summary>
    /// Holds the four variants of the gift-pack button. ActiveButton shows exactly one of them and
    /// ActiveButtons(false) hides them all.
    /// </summary>
    private Dictionary<ButtonType, Button> m_buttons = new Dictionary<ButtonType, Button>();

    /// <summary>
    /// The states of the timed gift-pack button. NULL has no entry in m_buttons; SwitchButtonType
    /// treats it as "hide every variant".
    /// </summary>
    private enum ButtonType
    {
        PACKAGE,
        ADDSTAR,
        UNPACKAGE,
        UNLOCK,
        NULL,
    }

    /// <summary>
    /// The widgets of one gift-pack variant, filled from the prefab objects named X, XCenter,
    /// XSprite and XLabel.
    /// </summary>
    private class Button
    {
        public GameObject m_button;
        public GameObject m_center;
        public GameObject m_sprite;
        public GameObject m_text;
    }

    /// <summary>
    /// Each access fetches the data module from the global controller instead of caching it, so the
    /// result is always whatever instance is registered at that moment.
    /// </summary>
    private BoxDataModule BoxDM
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule); }
    }

    public GameDataModule GetGameDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    public TurntableDataModule TurnDM
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<TurntableDataModule>(DataNames.TurntableDataModule); }
    }

    public GameState GetGameState
    {
        get { return ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME); }
    }

    public ShopDataModule ShopDM
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<ShopDataModule>(DataNames.ShopDataModule); }
    }

    /// <summary>
    /// Returns the ad-board rows in table order. A position in this list is the index shared by
    /// group_emptys, curADBoardIndex and OnClickShopItem, so all three must agree on the table
    /// order.
    /// </summary>
    private IList<LocalModels.Bean.ADBoard_sheet> list_ADBoard_sheet
    {
        get { return ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetADBoard_sheetModelInstance().GetAllElements(); }
    }

    #region 评星任务
    private UILabel m_bestLabel;
    private UILabel m_shareButtonLabel;
    #endregion

    #region 雨滴特效
    private GameObject Effect_lihua;
    #endregion

    #region 天梯页面

    UILabel lbl_LadderRanking_Current_1;
    UILabel lbl_LadderRanking_Next_1;
    UILabel lbl_RemoveAds;

    UILabel starNum;
    UILabel diamonNum;

    UIButton Btn_RemoveAds;
    TweenPosition tweenPosStarReward;
    UIButton Btn_RewarGold;
    Transform star_reward_Target;
    TweenScale star_Tween;

    #region 新的4组
    UILabel lbl_Christmas;
    GameObject group_Christmas;
    GameObject group_Daily;
    GameObject group_Above;
    GameObject group_Top;

    UILabel lbl_content11;
    UILabel lbl_contentnum11;
    UILabel lbl_Num11;

    UILabel lbl_content21;
    UILabel lbl_contentnum21;
    UILabel lbl_Num21;

    UILabel lbl_AboveNum;
    UILabel lbl_Top10;
    UILabel lbl_Top10RankingIndex;

    UILabel lbl_ProssText_ChapterName;
    UILabel lbl_ProssText_LevelName;
    UILabel lbl_ProssText_Pross;

    TweenScale tweenPosDaily;
    TweenScale tweenPosDaily_No;

    UISprite pic_Background;
    UIButton btn_ReceiveDaily;

    GameObject group_lbl_Star;
    UISprite pic_Daily_Reward;
    UISprite pic_Daily_Reward_NotDone;

    UILabel lbl_RewarGold;
    UISprite pic_RewarGold;
    Transform Target_ShieldViewVideo;

    GameObject group_ShieldViewVideo;
    GameObject group_TipsRemoveAd;
    GameObject group_Dailyno;
    #endregion

    UITexture Score_Window_0;
    GameObject Group_Short;

    //天梯2
    UILabel pic_Main_Ladder_Icon;
    UISprite pic_Main_Ladder_IconBG;

    GameObject UIEffect_jieshuan;

    //新的天梯
    GameObject group_Ladder_Info_Current;
    UILabel lbl_LadderRanking_Current;
    UILabel lbl_LadderScore_Current;
    UISprite pic_Ladder_Type_Current;
    GameObject group_ShareDiamond;

    GameObject group_Ladder_Info_Next;
    UILabel lbl_LadderRanking_Next;
    UILabel lbl_LadderScore_Next;
    UISprite pic_Ladder_Type_Next;

    //移动前
    GameObject Group_Ladder_Info;
    TweenElement te_Ladder_Info;

    //临时挂点
    Transform something;

    GameObject group_Turntable;
    UIButton group_Turntable_Btn;
    GameObject group_FunctionUnlock;
    UILabel group_FunctionUnlock_Text;

    UILabel max_ScoreNumber;

    #endregion

    #region Debug描点

    GameObject group_InfiniteMode;
    GameObject group_LevelMode;

    #endregion

    #region Special

    GameObject Group_Short_Btn;
    GameObject Group_Short_Btn_Special;
    GameObject btn_Home_Special;
    GameObject ShareButton_Special;

    #endregion

    #region 天梯

    /// <summary>
    /// Tier, rank and score captured by LadderCurrent when the panel opens. LadderNext compares the
    /// tier with the ladder module's current value to choose which animation to play.
    /// </summary>
    LadderReportType ladderReportType;
    int ladderMyRanking;
    int ladderMyScore;

    #endregion

    #endregion

    /// <summary>
    /// Start and end points of the reward fly effect. The start is the position of the tapped
    /// ad-board button, recorded in SetBtnFun; the end is the star or diamond counter, chosen by
    /// whichever event fires.
    /// </summary>
    Vector3 effStartPos;
    Vector3 effEndPos;

    #region temp
    private UISprite pic_congratulations;
    private UISprite pic_TryAgain;
    #endregion

    #region 钻石桩点
    /// <summary>
    /// One ad-board slot. Its btn, pointLabel and promptLabel stay null when the prefab has no
    /// child with the matching name, and every later use checks for that.
    /// </summary>
    public class GroupPoint
    {
        public GameObject obj;              //Group_empty_n
        public UIButton btn;                //Group_empty_n_Btn_1
        public UILabel pointLabel;          //Group_empty_1_Btn_1_Price
        public UILabel promptLabel;         //Group_empty_1_Text_4
    }
    /// <summary>
    /// Seven slots; slot i is built from group_Empty_(i+1) and is paired with ad-board row i.
    /// </summary>
    GroupPoint[] group_emptys;
    #endregion

    #region 抽奖转盘
    /// <summary>
    /// Set when SwitchTips has reparented a start-view object under this panel. OnRestartGame plays
    /// the matching fly-back animation and clears the flag.
    /// </summary>
    bool isOpenGameLadder;
    bool isOpenTurntable;
    UIGrid uigrid_Abowve;   //月度奖励界面UIgrid
    #endregion

    #region 结算宝箱
    /// <summary>
    /// The widgets of the end-of-round box offer and its confirmation tips. The exit buttons treat
    /// the box as pending while both obj and btn are active, and in that case show the tips instead
    /// of leaving.
    /// </summary>
    public class GroupBox
    {
        public GameObject obj;
        public UIButton btn;
        public UILabel btn_label;
        public UILabel Label_BoxBtn;

        public GameObject tips;
        public UIButton okBtn;
        public UIButton cancelBtn;
        public UILabel btn_label_ok;

        public UISprite Boxicon;
        public UITexture Box_Icon_Texture;
        public Camera_RenderTex cam;

        public Transform group_Box_Pos_NotFull;
        public Transform group_Box_Pos_Full;

    }
    GroupBox groupBox = new GroupBox();
    string field_LoginType_no = "diban2";
    string field_LoginType_ok = "button_yc";
    string field_LoginType_Received = "diban3";
    #endregion

    /// <summary>
    /// Index into list_ADBoard_sheet of the ad board last shown. OnRechargeSucess marks this row as
    /// purchased, so it must still point at the tapped board when the payment callback arrives.
    /// </summary>
    int curADBoardIndex = 0;

    /// <summary>
    /// The start-view button that DeployMainBtnFun chose to unlock. When it is not view_Null,
    /// OnRestartGame flies that button home; otherwise it flies the box to its column.
    /// </summary>
    GameStartViewModule.ViewState openViewFun = GameStartViewModule.ViewState.view_Null;
    bool isFlyFun = false;


    /// <summary>
    /// Writes the round count, truncated to an int (for example 57.9 shows 57), and the history
    /// best into the labels. In Infinite mode SaveHistoryScore runs first, before HistoryScore is
    /// read.
    /// </summary>
    private void SetData()
    {
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Infinite)
        {
            if (GetGameDataModule().SaveHistoryScore())
            {
            }
        }
        ScoreNumber.text = ((int)GetGameDataModule().AllCount) + "";
        BestNumber.text = GetGameDataModule().HistoryScore().ToString();
    }

    /// <summary>
    /// Plays the second new-best sound 0.3 s after the wave sound that starts alongside it.
    /// </summary>
    IEnumerator playAudio()
    {
        yield return new WaitForSeconds(0.3f);
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/Newbestgaizhang_sound", 1.0f);
    }

    public void ViewDestory()
    {
    }

    /// <summary>
    /// Resolves every widget by name and attaches the handlers. The listeners registered here (star
    /// refresh, ad removal, share, turntable timer) are never removed by ViewClose. It also writes
    /// the price label of each ad-board slot. Returns the root object for the view system.
    /// </summary>
    public GameObject ViewInit()
    {
        //统计报告
        m_gameobject = GameLauncher.instance.scoreUI;
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        Score = m_gameobjectDic["Score"];
        newbest = m_gameobjectDic["newbest"];
        ScoreNumber = m_gameobjectDic["ScoreNumber"].GetComponent<UILabel>();
        pic_congratulations = m_gameobjectDic["pic_congratulations"].GetComponent<UISprite>();
        pic_TryAgain = m_gameobjectDic["pic_TryAgain"].GetComponent<UISprite>();
        BestNumber = m_gameobjectDic["BestNumber"].GetComponent<UILabel>();
        Restart = m_gameobjectDic["Restart"].GetComponent<UISprite>();
        btn_Home = m_gameobjectDic["btn_Home"];
        btn_Next = m_gameobjectDic["btn_Next"];

        // Three buttons lead to OnClick_btn_Home: btn_Home here, and btn_Home_Special and
        // FunctionUnlockBtn further down.
        UIEventListener.Get(btn_Home.gameObject).onClick = OnClick_btn_Home;
        m_effectStarUI = m_gameobjectDic["Effect_star_ui"];

        m_bestLabel = m_gameobjectDic["Best"].GetComponent<UILabel>();
        m_shareButtonLabel = m_gameobjectDic["ShareButtonLabel"].GetComponent<UILabel>();

        #region 天梯
        group_Ladder_Info_Current = m_gameobjectDic["group_Ladder_Info_Current"];
        lbl_LadderRanking_Current_1 = m_gameobjectDic["lbl_LadderRanking_Current (1)"].GetComponent<UILabel>();

        lbl_LadderRanking_Next_1 = m_gameobjectDic["lbl_LadderRanking_Next (1)"].GetComponent<UILabel>();
        lbl_LadderRanking_Current = m_gameobjectDic["lbl_LadderRanking_Current"].GetComponent<UILabel>();
        lbl_LadderScore_Current = m_gameobjectDic["lbl_LadderScore_Current"].GetComponent<UILabel>();
        pic_Ladder_Type_Current = m_gameobjectDic["pic_Ladder_Type_Current"].GetComponent<UISprite>();

        group_Ladder_Info_Next = m_gameobjectDic["group_Ladder_Info_Next"];
        lbl_LadderRanking_Next = m_gameobjectDic["lbl_LadderRanking_Next"].GetComponent<UILabel>();
        lbl_LadderScore_Next = m_gameobjectDic["lbl_LadderScore_Next"].GetComponent<UILabel>();
        pic_Ladder_Type_Next = m_gameobjectDic["pic_Ladder_Type_Next"].GetComponent<UISprite>();

        Group_Ladder_Info = m_gameobjectDic["Group_Ladder_Info"];
        #endregion

        Score_Window_0 = m_gameobjectDic["Score_Window_0"].GetComponent<UITexture>();
        Group_Short = m_gameobjectDic["Group_Short"];
        group_ShareDiamond = m_gameobjectDic["group_ShareDiamond"];

        pic_Main_Ladder_Icon = m_gameobjectDic["BG_Ladder3"].GetComponent<UILabel>();
        pic_Main_Ladder_IconBG = m_gameobjectDic["BG_Ladder4"].GetComponent<UISprite>();

        max_ScoreNumber = m_gameobjectDic["max_ScoreNumber"].GetComponent<UILabel>();

        Effect_lihua = m_gameobjectDic["Effect_lihua"];

        // Dictionary.Add throws on a duplicate key, so ViewInit must run only once per instance.
        m_buttons.Add(ButtonType.PACKAGE, new Button()
        {
            m_button = m_gameobjectDic["Package"],
            m_center = m_gameobjectDic["PackageCenter"],
            m_sprite = m_gameobjectDic["PackageSprite"],
            m_text = m_gameobjectDic["PackageLabel"],
        });
        m_buttons.Add(ButtonType.ADDSTAR, new Button()
        {
            m_button = m_gameobjectDic["AddStar"],
            m_center = m_gameobjectDic["AddStarCenter"],
            m_sprite = m_gameobjectDic["AddStarSprite"],
            m_text = m_gameobjectDic["AddStarLabel"],
        });
        m_buttons.Add(ButtonType.UNPACKAGE, new Button()
        {
            m_button = m_gameobjectDic["UnPackage"],
            m_center = m_gameobjectDic["UnPackageCenter"],
            m_sprite = m_gameobjectDic["UnPackageSprite"],
            m_text = m_gameobjectDic["UnPackageLabel"],
        });
        m_buttons.Add(ButtonType.UNLOCK, new Button()
        {
            m_button = m_gameobjectDic["Unlock"],
            m_center = m_gameobjectDic["UnlockCenter"],
            m_sprite = m_gameobjectDic["UnlockSprite"],
            m_text = m_gameobjectDic["UnlockLabel"],
        });

        // Next and Restart both end in OnRestartGame, after checking whether a box is pending.
        UIEventListener.Get(m_gameobjectDic["btn_Next"]).onClick = onClickNext;
        UIEventListener.Get(Restart.gameObject).onClick = onClickRestart;
        UIEventListener.Get(m_gameobjectDic["Package"]).onClick = OnClickPackage;
        UIEventListener.Get(m_gameobjectDic["Unlock"]).onClick = OnClickUnLock;
        UIEventListener.Get(m_gameobjectDic["ShareButton"]).onClick = OnClickShare;

        Btn_RewarGold = m_gameobjectDic["Btn_RewarGold"].GetComponent<UIButton>();
        Btn_RewarGold.onClick.Add(new EventDelegate(OnClick_RewarGold));
        star_reward_Target = m_gameobjectDic["star_reward_Target"].transform;
        starNum = m_gameobjectDic["starNum"].GetComponent<UILabel>();

        diamonNum = m_gameobjectDic["diamonNum"].GetComponent<UILabel>();


        Target_ShieldViewVideo = m_gameobjectDic["Target_ShieldViewVideo"].transform;

        group_Dailyno = m_gameobjectDic["group_Dailyno"];
        group_TipsRemoveAd = m_gameobjectDic["group_TipsRemoveAd"];
        group_TipsRemoveAd.GetComponent<UIButton>().onClick.Add(new EventDelegate(onClickRemoveAds_NewGroup));

        group_ShieldViewVideo = m_gameobjectDic["group_ShieldViewVideo"];
        // The shield-video group shares the gold reward handler, so a tap on it goes through the
        // same connection check, video readiness check and alreadyViewVideo guard.
        group_ShieldViewVideo.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_RewarGold));

        #region 新的四个界面
        group_Christmas = m_gameobjectDic["group_Christmas"];
        group_Daily = m_gameobjectDic["group_Daily"];
        group_Above = m_gameobjectDic["group_Above"];
        group_Top = m_gameobjectDic["group_Top10"];

        // Also resolved here: the tweens and labels of the daily, above-rank and top-10 groups.
        // SwitchTips hides all of these on every call.
        uigrid_Abowve = m_gameobjectDic["UIGrid_Above"].GetComponent<UIGrid>();

        star_Tween = m_gameobjectDic["star_Tween"].GetComponent<TweenScale>();

        lbl_Christmas = m_gameobjectDic["lbl_Christmas"].GetComponent<UILabel>();
        lbl_content11 = m_gameobjectDic["content11"].GetComponent<UILabel>();
        lbl_contentnum11 = m_gameobjectDic["contentnum11"].GetComponent<UILabel>();
        lbl_Num11 = m_gameobjectDic["Num11"].GetComponent<UILabel>();

        lbl_content21 = m_gameobjectDic["content21"].GetComponent<UILabel>();
        lbl_contentnum21 = m_gameobjectDic["contentnum21"].GetComponent<UILabel>();
        lbl_Num21 = m_gameobjectDic["Num21"].GetComponent<UILabel>();

        lbl_AboveNum = m_gameobjectDic["lbl_AboveNum"].GetComponent<UILabel>();

        lbl_Top10 = m_gameobjectDic["lbl_Top10"].GetComponent<UILabel>();
        lbl_Top10RankingIndex = m_gameobjectDic["lbl_Top10RankingIndex"].GetComponent<UILabel>();

        lbl_RewarGold = m_gameobjectDic["lbl_RewarGold"].GetComponent<UILabel>();

        pic_RewarGold = m_gameobjectDic["pic_RewarGold"].GetComponent<UISprite>();

        lbl_ProssText_ChapterName = m_gameobjectDic["lbl_ProssText_ChapterName"].GetComponent<UILabel>();
        lbl_ProssText_LevelName = m_gameobjectDic["lbl_ProssText_LevelName"].GetComponent<UILabel>();
        lbl_ProssText_Pross = m_gameobjectDic["lbl_ProssText_Pross"].GetComponent<UILabel>();

        group_InfiniteMode = m_gameobjectDic["InfiniteMode"];
        group_LevelMode = m_gameobjectDic["LevelMode"];

        m_gameobjectDic["btn_lblAbove"].GetComponent<UIButton>().onClick.Add(new EventDelegate(onClickShowRanking));
        m_gameobjectDic["btn_lblTop10"].GetComponent<UIButton>().onClick.Add(new EventDelegate(onClickShowRanking));
        m_gameobjectDic["btn_Turntable"].GetComponent<UIButton>().onClick.Add(new EventDelegate(onClickTurntable));
        group_lbl_Star = m_gameobjectDic["lbl_Star"];

        // group_Daily and group_Dailyno each carry a TweenScale, which is kept for their show
        // animations.
        tweenPosDaily = m_gameobjectDic["group_Daily"].GetComponent<TweenScale>();
        tweenPosDaily_No = m_gameobjectDic["group_Dailyno"].GetComponent<TweenScale>();

        pic_Background = m_gameobjectDic["Background11"].GetComponent<UISprite>();
        btn_ReceiveDaily = m_gameobjectDic["accomplished11"].GetComponent<UIButton>();
        pic_Daily_Reward = m_gameobjectDic["Group_Gold11"].GetComponent<UISprite>();
        pic_Daily_Reward_NotDone = m_gameobjectDic["Group_Gold21"].GetComponent<UISprite>();
        #endregion

        // This listener stays registered for the whole life of the view. The direct call right
        // after it seeds the star label, animating from OldStarCount to the current count.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshStar, OnRefreshStar);
        OnRefreshStar(LocalDatabase.StarCount);

        groupBox.obj = m_gameobjectDic["group_Box"];
        // A tap on the box panel itself goes to OnClickGroupBox, which leaves to home only when no
        // unlock button is showing.
        UIEventListener.Get(groupBox.obj).onClick = OnClickGroupBox;

        groupBox.btn = m_gameobjectDic["Button_UnlockBox"].GetComponent<UIButton>();
        groupBox.btn_label = m_gameobjectDic["Label_BoxBtn_Diamond"].GetComponent<UILabel>();
        UIEventListener.Get(groupBox.btn.gameObject).onClick = OnClickUnLockBoxRightNow;
        groupBox.tips = m_gameobjectDic["Box_tips"];
        groupBox.okBtn = m_gameobjectDic["Button_UnlockBox_tips_ok"].GetComponent<UIButton>();
        groupBox.cancelBtn = m_gameobjectDic["Button_UnlockBox_tips_back"].GetComponent<UIButton>();
        // The unlock button and the confirm button in the tips share one handler that pays for
        // instant opening.
        UIEventListener.Get(groupBox.okBtn.gameObject).onClick = OnClickUnLockBoxRightNow;
        UIEventListener.Get(groupBox.cancelBtn.gameObject).onClick = OnClickCancelUnLockBoxRightNow;
        groupBox.btn_label_ok = m_gameobjectDic["Label_BoxBtn_ok"].GetComponent<UILabel>();
        groupBox.Box_Icon_Texture = m_gameobjectDic["Box_Icon_Texture"].GetComponent<UITexture>();
        groupBox.Label_BoxBtn = m_gameobjectDic["Label_BoxBtn (1)"].GetComponent<UILabel>();

        groupBox.Boxicon = m_gameobjectDic["Boxicon"].GetComponent<UISprite>();
        groupBox.group_Box_Pos_NotFull = m_gameobjectDic["group_Box_Pos_NotFull"].transform;
        groupBox.group_Box_Pos_Full = m_gameobjectDic["group_Box_Pos_Full"].transform;
        UIEventListener.Get(groupBox.Boxicon.gameObject).onClick = OnClickBoxIcon;
        UIEffect_jieshuan = m_gameobjectDic["UIEffect_jieshuan"];

        Btn_RemoveAds = m_gameobjectDic["Btn_RemoveAds"].GetComponent<UIButton>();
        UIEventListener.Get(Btn_RemoveAds.gameObject).onClick = OnClickRemoveAD;
        // Ad removal hides the remove-ads button for the rest of the view's life, because ViewOpen
        // sets it again only from IsShowRemoveAD.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RemoveADSucess, OnRemoveADSucess);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_ShareSucc, e_ShareSucc);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_ShareSucc_Effect, e_ShareSucc_Effect);

        // Prices are read once at init. Row i of the ad-board table supplies slot i, so the table
        // needs at least seven rows whenever a slot has a price label.
        IList<ADBoard_sheet> list = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetADBoard_sheetModelInstance().GetAllElements();
        group_emptys = new GroupPoint[7];
        for (int i = 0; i < 7; i++)
        {
            GroupPoint group = new GroupPoint();
            group.obj = m_gameobjectDic["group_Empty_" + (i + 1)];
            // Each child is optional. A missing child leaves its field null, and RefreshGroupEmpty
            // and the button wiring check for null before using it.
            if (m_gameobjectDic.ContainsKey("group_Empty_" + (i + 1) + "_Btn_1"))
            {
                group.btn = m_gameobjectDic["group_Empty_" + (i + 1) + "_Btn_1"].GetComponent<UIButton>();
            }
            if (m_gameobjectDic.ContainsKey("group_Empty_" + (i + 1) + "_Btn_1_Price"))
            {
                group.pointLabel = m_gameobjectDic["group_Empty_" + (i + 1) + "_Btn_1_Price"].GetComponent<UILabel>();
                if (group.pointLabel != null)
                {
                    ADBoard_sheet model = list[i];
                    // The price is found by following ad-board row, then shop config, then shop
                    // point. If the config or the point is missing, the label keeps the text it
                    // has in the prefab.
                    Shop_Config config = ShopDM.GetShopConfigByID(model.shopConfigID);
                    if (config != null)
                    {
                        Shop_Point point = ShopDataModule.GetShopPointByID(config.pointID);
                        if (point != null)
                        {
                            group.pointLabel.text = ShopDataModule.GetPriceLanguage(point.price);
                        }
                    }
                }
            }
            if (m_gameobjectDic.ContainsKey("group_Empty_" + (i + 1) + "_Text_4"))
            {
                group.promptLabel = m_gameobjectDic["group_Empty_" + (i + 1) + "_Text_4"].GetComponent<UILabel>();
            }
            if (group.btn != null)
            {
                // The slot index is boxed into the closure, and OnClickShopItem casts it back to
                // an int to find the row.
                SetBtnFun(group.btn.gameObject, OnClickShopItem, i);
            }
            group_emptys[i] = group;
        }
        // The parent that holds start-view buttons while they wait to fly back after an unlock.
        something = m_gameobjectDic["something"].transform;

        group_Turntable = m_gameobjectDic["group_Turntable"];
        group_Turntable_Btn = m_gameobjectDic["group_Turntable_Btn"].GetComponent<UIButton>();
        UIEventListener.Get(group_Turntable_Btn.gameObject).onClick = OnClickgroup_Turntable_Btn;
        group_FunctionUnlock = m_gameobjectDic["group_FunctionUnlock"];
        group_FunctionUnlock_Text = m_gameobjectDic["group_FunctionUnlock_Text"].GetComponent<UILabel>();
        // Fires when the turntable timer on the main button changes. OnTurntable_Miss_Left_Time
        // acts only once that timer has reached 0.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Turntable_Miss_Left_Time, OnTurntable_Miss_Left_Time);

        #region Special
        Group_Short_Btn_Special = m_gameobjectDic["Group_Short_Btn_Special"];

        Group_Short_Btn = m_gameobjectDic["Group_Short_Btn"];
        btn_Home_Special = m_gameobjectDic["btn_Home_Special"];
        ShareButton_Special = m_gameobjectDic["ShareButton_Special"];

        UIEventListener.Get(ShareButton_Special).onClick = OnClickShare;
        UIEventListener.Get(btn_Home_Special).onClick = OnClick_btn_Home;
        #endregion

        FunctionUnlockBtn = m_gameobjectDic["FunctionUnlockBtn"].GetComponent<UIButton>();
        UIEventListener.Get(FunctionUnlockBtn.gameObject).onClick = OnClick_btn_Home;

        return m_gameobject;
    }

    UIButton FunctionUnlockBtn;

    /// <summary>
    /// Runs on every opening. The listeners it adds here are removed by ViewClose. LadderCurrent
    /// must read the ladder before LadderNext compares against it, and the box panel and ad slots
    /// are hidden before SwitchTips(true) chooses a slot.
    /// </summary>
    public void ViewOpen()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);

        group_InfiniteMode.SetActive(ModuleManager.GetGameController.m_mathchType == MatchType.Infinite);
        group_LevelMode.SetActive(ModuleManager.GetGameController.m_mathchType == MatchType.Level);
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Infinite)
        {
            // In Infinite mode the max score is updated with this round's count before
            // max_ScoreNumber reads GetMaxScore further down.
            GetGameDataModule().SetMaxScore((int)GetGameDataModule().AllCount);
        }
        else
        {
            lbl_ProssText_ChapterName.text = LanguageManager.GetInfoByID(ModuleManager.GetLevelDataModule().GetCurrentLevelElement().GetLevelName());
            lbl_ProssText_LevelName.text = LanguageManager.GetInfoByID(1123).Replace("XXXX", ModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.index.ToString());
            // Progress is the height reached divided by the level length: 45 out of 60 gives 0.75,
            // shown as 75%. A cleared level (ENDING) always shows 100%, and any overshoot is
            // capped at 1.
            float percent = ModuleManager.GetGameDataModule().playerPosition_Y / SceneController.instance.levelMeters;
            if (GetGameState.GetGameController.m_gameType == GameType.ENDING)
            {
                percent = 1;
            }

            if (percent > 1)
            {
                percent = 1;
            }
            // Math.Round rounds halves to even, so a progress of 12.5 shows as 12% and 13.5 shows
            // as 14%.
            lbl_ProssText_Pross.text = string.Format("{0}%", Math.Round((double)percent * 100));
        }

        GetGameDataModule().tempBoardCount++;

        // The share reward badge is visible only while CanShareReward is true; e_ShareSucc
        // refreshes it after a share.
        group_ShareDiamond.SetActive(ModuleManager.GetGameDataModule().CanShareReward());
        ChangeShortView();

        #region 1173增加星星和钻石数量飞的特效
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshStar_Get, OnGetStar);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshDiamon_Get, OnGetDiamon);
        // ShowAd is deferred one frame through KAsync, so it runs only after the rest of ViewOpen
        // has set up the panel.
        KAsync.Start()
            .WaitForFrames(1)
            .Then(() =>
            {
                ModuleManager.GetGameDataModule().ShowAd();
            });
        #endregion

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, RefreshDiamon);

        // Shown only for a positive max score. It reuses text 1033, the same text as the best
        // label, followed by the number.
        if (ModuleManager.GetGameDataModule().GetMaxScore() > 0)
        {
            max_ScoreNumber.text = string.Format("{0}{1}", LanguageManager.GetInfoByID(1033), ModuleManager.GetGameDataModule().GetMaxScore());
        }
        else
        {
            max_ScoreNumber.text = string.Empty;
        }

        LadderCurrent();

        if (ModuleManager.GetGameController.m_mathchType == MatchType.Infinite)
        {
            // isMaxScore is consumed here by setting it back to false, so the new-record
            // celebration plays only once per record.
            if (ModuleManager.GetGameDataModule().isMaxScore)
            {
                ModuleManager.GetGameDataModule().isMaxScore = false;
                ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/NewBestWave_sound", 1.0f);
                ZS_CorController.CoroutineInit(ZS_CoroutineType.AUDIO, playAudio());
                newbest.SetActive(true);
                Play(Effect_lihua);
            }
            else
            {
                ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_Report_sound", 1.0f);
                newbest.SetActive(false);
                Effect_lihua.SetActive(false);
            }
        }

        // The normal path runs SetData and then LadderNext. The other path writes the same two
        // labels directly and shows newbest without fireworks.
        if (!cantSaveData)
        {
            SetData();
            LadderNext();
        }
        else
        {
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_Report_sound", 1.0f);
            newbest.SetActive(true);
            Effect_lihua.SetActive(false);
            ScoreNumber.text = ((int)GetGameDataModule().AllCount) + "";
            BestNumber.text = GetGameDataModule().HistoryScore().ToString();
        }
        cantSaveData = false;

        // BoardCount is incremented before the gift-pack check. For example, with TimeGiftRound 3
        // and a previous count of 2, this round counts as 3 and the button qualifies.
        GetGameDataModule().BoardCount++;
        // Only tweeners in trigger group 0 are rewound and replayed on open; other groups are left
        // to their own triggers.
        UITweener[] ties = m_gameobject.GetComponentsInChildren<UITweener>();
        for (int i = 0; i < ties.Length; i++)
        {
            if (ties[i].triggerGroup == 0)
            {
                ties[i].ResetToBeginning(false);
                ties[i].PlayForward();
            }
        }

        m_effectStarUI.SetActive(false);

        #region 大礼包显示
        // Rules for the gift-pack button. Before TimeGiftRound rounds, or once the package is
        // finished, it is hidden and IsOpenTimePackage is cleared. Otherwise it shows UNLOCK when
        // IsHaveUnlocked is true, PACKAGE when the pack can be opened, or the UNPACKAGE countdown.
        if (GetGameDataModule().BoardCount >= ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetTimegift_configModelInstance().GetElementById(1).TimeGiftRound)
        {
            if (GetGameDataModule().IsFinishPackage()) // 大礼包领取成功隐藏按钮
            {
                SwitchButtonType(ButtonType.NULL);
                ModuleManager.GetExcelDataModule().IsOpenTimePackage = false;
            }
            else
            {
                // The first qualifying opening calls GetLastLoginTime and latches
                // IsOpenTimePackage, so later openings skip that call until the flag is cleared.
                if (!ModuleManager.GetExcelDataModule().IsOpenTimePackage)
                {
                    ModuleManager.GetExcelDataModule().GetLastLoginTime();
                    ModuleManager.GetExcelDataModule().IsOpenTimePackage = true;
                }
                bool isUnlocked = GetGameDataModule().IsHaveUnlocked();
                if (!isUnlocked)
                {
                    bool isCanPackage = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).IsCanPackage();
                    if (isCanPackage)
                    {
                        SwitchButtonType(ButtonType.PACKAGE);
                    }
                    else
                    {
                        SwitchButtonType(ButtonType.UNPACKAGE);
                    }
                }
                else
                {
                    SwitchButtonType(ButtonType.UNLOCK);
                }
            }
        }
        else
        {
            SwitchButtonType(ButtonType.NULL);
            ModuleManager.GetExcelDataModule().IsOpenTimePackage = false;
        }
        #endregion

        OnLanguageChange(ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);

        // The flag prevents a double registration if ViewOpen runs again before ViewClose removes
        // the listener.
        if (!isAddViewVideo)
        {
            isAddViewVideo = true;
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }

        GameDataModule.SetGameTimes();

        Btn_RemoveAds.gameObject.SetActive(GameDataModule.IsShowRemoveAD());

        diamonNum.text = GetGameDataModule().GetDiamond().ToString();

        // Reset on every opening; SwitchTips sets them again if it parks start-view objects under
        // this panel.
        isOpenGameLadder = false;
        isOpenTurntable = false;
        group_Turntable.SetActive(false);

        //宝箱
        SetGroupEmptyState(false);
        groupBox.obj.SetActive(false);
        SwitchTips(true);

        var isSpecial = (this.tipsType == ReportShowType.Box) || (this.tipsType == ReportShowType.MainBtnFun) || (this.tipsType == ReportShowType.Turntable);

        // ENDING means the level was cleared. Next then appears only if a next level exists, and
        // Restart is hidden. Any other ending shows try-again with Restart and no Next button.
        if (ModuleManager.GetGameController.m_gameType == GameType.ENDING)
        {
            pic_congratulations.gameObject.SetActive(true);
            pic_TryAgain.gameObject.SetActive(false);

            #region temp 简单处理显示问题
            btn_Next.SetActive(ModuleManager.GetLevelDataModule().IsHasNextLvl());

            Restart.gameObject.SetActive(false);// 不显示 随机模式按钮
            #endregion

            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/NewBestWave_sound", 1.0f);
            ZS_CorController.CoroutineInit(ZS_CoroutineType.AUDIO, playAudio());
            newbest.SetActive(true);
            Play(Effect_lihua);
        }
        else
        {
            pic_congratulations.gameObject.SetActive(false);
            pic_TryAgain.gameObject.SetActive(true);

            btn_Next.SetActive(false);
            Restart.gameObject.SetActive(true);//随机模式按钮

            if (ModuleManager.GetGameController.m_mathchType != MatchType.Infinite)
            {
                ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_Report_sound", 1.0f);
                newbest.SetActive(false);
                Effect_lihua.SetActive(false);
            }
        }

        // With isDebugCannon set, a cleared level advances on its own after one second through
        // DebugNextLvl, and a failed level records its index through RecordTestMap.
        if (GameLauncher.instance.isDebugCannon)
        {
            if (ModuleManager.GetGameController.m_gameType == GameType.ENDING)//过关了的话 继续
            {
                ZS_CorController.CoroutineInit(ZS_CoroutineType.Box, DebugNextLvl());
            }
            else
            {
                GameLauncher.RecordTestMap(ModuleManager.GetLevelDataModule().GetCurrentLevelIndex());
            }
        }
    }

    /// <summary>
    /// Activates the object, then plays every particle system under it. The true argument to
    /// GetComponentsInChildren includes inactive children.
    /// </summary>
    public static void Play(GameObject gameObj)
    {
        gameObj.SetActive(true);
        ParticleSystem[] particles = gameObj.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Play();
        }
    }

    /// <summary>
    /// onClickNext ignores its argument, so passing null is enough to simulate a tap.
    /// </summary>
    IEnumerator DebugNextLvl()
    {
        yield return new WaitForSeconds(1);
        onClickNext(null);
    }

    /// <summary>
    /// 改变排名view
    /// </summary>
    void ChangeShortView()
    {
        if (!GameDataModule.IsShowRemoveAD())     //不屏蔽广告
        {
        }
    }

    /// <summary>
    /// 天梯当前
    /// </summary>
    void LadderCurrent()
    {
        te_Ladder_Info = ViewTools.ResetTweenElement(te_Ladder_Info, Group_Ladder_Info.transform, TweentriggerType._onRefresh, 1);

        ladderReportType = ModuleManager.GetLadderDataModule().GetMyLadderType;
        ladderMyRanking = ModuleManager.GetLadderDataModule().GetMyRanking();
        ladderMyScore = ModuleManager.GetLadderDataModule().GetMyScore();

        lbl_LadderRanking_Current.text = ladderMyRanking.ToString();
        lbl_LadderScore_Current.text = ladderMyScore.ToString();
        pic_Ladder_Type_Current.spriteName = ViewTools.GetLadderTypeIcon(ladderReportType);
        pic_Main_Ladder_IconBG.spriteName = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
        pic_Main_Ladder_Icon.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
        lbl_LadderRanking_Current_1.text = ViewTools.GetLadderThInfo(ladderMyRanking);
    }

    /// <summary>
    /// 天梯下一个
    /// 改变天梯ui代码区别
    /// </summary>
    void LadderNext()
    {
        //天梯UI
        if (this.ladderReportType != ModuleManager.GetLadderDataModule().GetMyLadderType)
        {
            group_Ladder_Info_Next.SetActive(true);
            // The tween id depends on the direction of the change. For example, a stored tier
            // value of 3 against a new value of 2 gives id 1, and a stored 2 against a new 3 gives
            // id 2.
            int changeId = this.ladderReportType > ModuleManager.GetLadderDataModule().GetMyLadderType ? 1 : 2;
            te_Ladder_Info = ViewTools.PlayTweenElement_Once(te_Ladder_Info, Group_Ladder_Info.transform, TweentriggerType._onRefresh, changeId);
            lbl_LadderRanking_Next.text = ModuleManager.GetLadderDataModule().GetMyRanking().ToString();
            lbl_LadderScore_Next.text = ModuleManager.GetLadderDataModule().GetMyScore().ToString();
            pic_Ladder_Type_Next.spriteName = ViewTools.GetLadderTypeIcon(ModuleManager.GetLadderDataModule().GetMyLadderType);
            lbl_LadderRanking_Next_1.text = ViewTools.GetLadderThInfo(ModuleManager.GetLadderDataModule().GetMyRanking());
        }
        else
        {
            if (this.lbl_LadderRanking_Current.text != ModuleManager.GetLadderDataModule().GetMyRanking().ToString())
            {
                KAsync.Start().WaitForSeconds(0.4f).Then(
                    () =>
                    {
                        this.lbl_LadderRanking_Current.text = ModuleManager.GetLadderDataModule().GetMyRanking().ToString();
                        this.lbl_LadderRanking_Current_1.text = ViewTools.GetLadderThInfo(ModuleManager.GetLadderDataModule().GetMyRanking());
                    }
                    );
                te_Ladder_Info = ViewTools.PlayTweenElement_Once(te_Ladder_Info, Group_Ladder_Info.transform, TweentriggerType._onRefresh, 3);
            }
            if (this.lbl_LadderScore_Current.text != ModuleManager.GetLadderDataModule().GetMyScore().ToString())
            {
                KAsync.Start().WaitForSeconds(0.6f).Then(
                    () =>
                    {
                        this.lbl_LadderScore_Current.text = ModuleManager.GetLadderDataModule().GetMyScore().ToString();
                    }
                    );
                te_Ladder_Info = ViewTools.PlayTweenElement_Once(te_Ladder_Info, Group_Ladder_Info.transform, TweentriggerType._onRefresh, 4);
            }
            this.pic_Ladder_Type_Current.spriteName = ViewTools.GetLadderTypeIcon(ModuleManager.GetLadderDataModule().GetMyLadderType);
        }
    }

    #region 容易注释

    private bool DeployBox()
    {
        return false;
    }

    /// <summary>
    /// A tap on the box panel acts as Home only when the panel is showing but its unlock button is
    /// hidden, meaning nothing is left to pay for.
    /// </summary>
    private void OnClickGroupBox(GameObject obj)
    {
        if (this.groupBox.obj.activeSelf && !(this.groupBox.btn.gameObject.activeSelf))
        {
            this.OnClick_btn_Home(null);
        }
    }

    /// <summary>
    /// Pays the box's openCost in diamonds, for the current box type at the player's role level,
    /// and then opens the box view. An equal balance is enough: 10 diamonds opens a box costing 10.
    /// If the balance is short, text 1040 is shown and nothing is spent. On success, SwitchTips
    /// runs without checkBox to refill the slot.
    /// </summary>
    private void OnClickUnLockBoxRightNow(GameObject obj)
    {
        BoxDM.showBoxID = BoxDM.curGetBoxType;
        Box_Sheet1 Config = GetGameDataModule().BoxDM.GetBoxElementByBoxID(BoxDM.showBoxID, GetGameDataModule().roleLvl);
        if (Config.openCost <= GetGameDataModule().GetDiamond())
        {
            GetGameDataModule().ChangeDiamond(-Config.openCost);
            ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.OPENBOX_VIEW);
            this.groupBox.obj.SetActive(false);
            this.groupBox.tips.gameObject.SetActive(false);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Diamond_QuickOpenBox);
            SwitchTips();
        }
        else
        {
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1040));
        }

    }

    private void OnClickBoxIcon(GameObject obj)
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_End_Box);
    }

    /// <summary>
    /// Cancelling the tips leaves the panel through OnRestartGame, just like a normal exit.
    /// </summary>
    private void OnClickCancelUnLockBoxRightNow(GameObject obj)
    {
        this.groupBox.tips.gameObject.SetActive(false);
        this.OnRestartGame();
    }

    /// <summary>
    /// Checks FunOpen rows 0, 1 and 2 in order against the number of games played, and picks the
    /// first one whose start-view button is still locked. Only when none qualifies does it try row
    /// 4, the ladder. The chosen object is parked under something, and the row's name fills the
    /// unlock text. For example, row 0 with num 5 after 5 games, with the role button still locked,
    /// picks view_Role.
    /// </summary>
    private bool DeployMainBtnFun()
    {
        bool ret = false;
        openViewFun = GameStartViewModule.ViewState.view_Null;
        int gameTimes = GameDataModule.GetGameTimes();//获取已局数
        int tempInt = 0;
        IList<LocalModels.Bean.FunOpen_Sheet1> icf = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetFunOpen_Sheet1ModelInstance().GetAllElements();
        GameStartViewModule gameStartViewModule = ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW);
        if (icf.Count > 0 && gameTimes >= icf[0].num && !GameDataModule.IsUnlockMainBtn(GameStartViewModule.ViewState.view_Role))
        {
            Debug.LogError("结算1");
            openViewFun = GameStartViewModule.ViewState.view_Role;
            tempInt = 0;
        }
        else if (icf.Count > 1 && gameTimes >= icf[1].num && !GameDataModule.IsUnlockMainBtn(GameStartViewModule.ViewState.view_Store))
        {
            Debug.LogError("结算2");
            openViewFun = GameStartViewModule.ViewState.view_Store;
            tempInt = 1;
        }
        else if (icf.Count > 2 && gameTimes >= icf[2].num && !GameDataModule.IsUnlockMainBtn(GameStartViewModule.ViewState.view_Theme))
        {
            Debug.LogError("结算3");
            openViewFun = GameStartViewModule.ViewState.view_Theme;
            tempInt = 2;
        }

        // The ladder also needs a best score or a current count of at least 30. It sets ret, but
        // openViewFun stays view_Null, so OnRestartGame handles it through isOpenGameLadder
        // instead.
        if (openViewFun == GameStartViewModule.ViewState.view_Null && icf.Count > 4 && gameTimes >= icf[4].num && !GameDataModule.IsUnlockGameLadder())
        {
            if (GetGameDataModule().GetMaxScore() >= 30 || GetGameDataModule().AllCount >= 30)
            {
                isOpenGameLadder = true;
                gameStartViewModule.GetMain_Ladder().GetComponent<BoxCollider>().enabled = false;
                // Moving the button to the from point of its TweenPosition and disabling its
                // collider parks it at the start of its fly path, where it cannot be tapped.
                gameStartViewModule.GetMain_Ladder().transform.localPosition = gameStartViewModule.GetMain_Ladder().GetComponent<TweenPosition>().from;
                gameStartViewModule.GetMain_Ladder().transform.parent = something;
                ret = true;
                // The unlock is recorded now, when the panel is shown, not when the fly animation
                // finishes.
                GameDataModule.UnlockGameLadder();
                tempInt = 4;
            }
        }

        if (openViewFun != GameStartViewModule.ViewState.view_Null)
        {
            gameStartViewModule.GetFlyMainBtnObj(openViewFun).transform.parent = something;
            ret = true;
        }

        group_FunctionUnlock.SetActive(ret);
        if (ret)
        {
            group_FunctionUnlock_Text.text = LanguageManager.GetInfoByID(icf[tempInt].name);
        }

        return ret;
    }

    /// <summary>
    /// The turntable's show chance grows with every call that passes IsCanShowTurntable. A roll
    /// from Random.Range(0, 100) that is below the chance opens the turntable: with a chance of 20,
    /// rolls 0 to 19 win. A win resets the chance and both timers, and parks the start view's
    /// turntable object under group_Turntable until OnRestartGame flies it back.
    /// </summary>
    bool DeployTurntable()
    {
        TurnDM.InitTurnInteralLeftTime();
        if (!TurnDM.IsCanShowTurntable())
        {
            return false;//不能显示 是和冷却时间或者开启时间有关
        }

        TurnDM.AddShowTurntableP();
        int percent = TurnDM.GetShowTurntableP();//默认0
        // A chance of 0 returns without rolling.
        if (percent == 0)
        {
            return false;
        }

        //初始化转盘相关数据（1.设置或修改 抽检几率2.清空次数3.设置相关剩余时间）
        int rand = UnityEngine.Random.Range(0, 100);
        if (rand < percent)
        {
            // InitData and ClearTurntableP run before the timers are set, so the new cooldowns
            // start from a cleared state.
            TurnDM.InitData();
            TurnDM.ClearTurntableP();
            //转盘下次出现时间 8小时
            TurnDM.left_next_show_turn = 28800;
            TurnDM.SetLeftShowTurntable(28800);
            TurnDM.SaveOldTime();
            //设置主界面转盘箭头剩余时间 1小时
            TurnDM.left_turn_main_btn = 3600;
            TurnDM.SetMainEnterLeftShowTurntable(3600);
            TurnDM.SaveOldTime_MainEnter();


            //开启转盘
            isOpenTurntable = true;
            group_Turntable.gameObject.SetActive(true);
            GameStartViewModule gameStartViewModule = ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW);
            gameStartViewModule.GetTurntableObj().transform.localPosition = gameStartViewModule.GetTurntableObj().GetComponent<TweenPosition>().from;
            gameStartViewModule.GetTurntableObj().transform.parent = group_Turntable.transform;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Keeps only the rows that IsShowADBoard allows, then picks one with probability proportional
    /// to its weight p. With weights 10, 30 and 60 the total is 100, and a roll of 35 passes the
    /// running sum of 10 and stops at the sum of 40, on the second row. If the weights sum to 0,
    /// Range(0, 0) returns 0, no row matches, and nothing is shown.
    /// </summary>
    bool DeployGroupEmpty()
    {
        IList<LocalModels.Bean.ADBoard_sheet> list = list_ADBoard_sheet;
        List<LocalModels.Bean.ADBoard_sheet> tempList = new List<LocalModels.Bean.ADBoard_sheet>();
        // 过滤不需要显示的
        for (int i = 0; i < list.Count; i++)
        {
            if (ShopDM.IsShowADBoard(list[i].ID))
            {
                tempList.Add(list[i]);
            }
        }

        int resultIndex = -1;
        if (tempList.Count > 0)
        {
            int maxCount = tempList.Sum(it => it.p);
            int rand = UnityEngine.Random.Range(0, maxCount);
            int tempCount = 0;
            for (int i = 0; i < tempList.Count; i++)
            {
                tempCount += tempList[i].p;
                if (rand < tempCount)
                {
                    resultIndex = i;
                    break;
                }
            }
        }

        if (resultIndex != -1)
        {
            LocalModels.Bean.ADBoard_sheet outModel = tempList[resultIndex];
            // IndexOf maps the filtered row back to its position in the full table, which is the
            // index the slots and curADBoardIndex use.
            int index = list.IndexOf(outModel);
            RefreshGroupEmpty(index);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows only the slots whose object name equals the row's preName. When the board is already
    /// bought (IsShowADBoard is false), the button is replaced by the prompt label, and slots 4 to
    /// 6 are hidden completely. Otherwise the button and the slot are shown. OnRechargeSucess calls
    /// this again to switch a slot after a purchase.
    /// </summary>
    private void RefreshGroupEmpty(int index)
    {
        curADBoardIndex = index;
        IList<LocalModels.Bean.ADBoard_sheet> list = list_ADBoard_sheet;
        for (int i = 0; i < group_emptys.Length; i++)
        {
            group_emptys[i].obj.SetActive(group_emptys[i].obj.name == list[index].preName);
            if (group_emptys[i].obj.name == list[index].preName)
            {
                if (!ShopDM.IsShowADBoard(list[index].ID))
                {
                    if (group_emptys[i].promptLabel != null)
                    {
                        group_emptys[i].promptLabel.gameObject.SetActive(true);
                    }
                    if (group_emptys[i].btn != null)
                    {
                        group_emptys[i].btn.gameObject.SetActive(false);
                    }
                    if (i == 4 || i == 5 || i == 6)
                    {
                        if (group_emptys[i].obj != null)
                        {
                            group_emptys[i].obj.gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    if (group_emptys[i].promptLabel != null)
                    {
                        group_emptys[i].promptLabel.gameObject.SetActive(false);
                    }
                    if (group_emptys[i].btn != null)
                    {
                        group_emptys[i].btn.gameObject.SetActive(true);
                    }
                    if (group_emptys[i].obj != null)
                    {
                        group_emptys[i].obj.gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns all seven slot roots on or off at once; SwitchTips and ViewOpen use it to clear the
    /// slots.
    /// </summary>
    private void SetGroupEmptyState(bool state)
    {
        for (int i = 0; i < group_emptys.Length; i++)
        {
            group_emptys[i].obj.SetActive(state);
        }
    }

    private void OnClickRemoveAD(GameObject obj)
    {
    }

    void OnRemoveADSucess(object obj)
    {
        this.Btn_RemoveAds.gameObject.SetActive(false);
    }

    private void e_ShareSucc(object obj)
    {
        group_ShareDiamond.SetActive(ModuleManager.GetGameDataModule().CanShareReward());
    }

    private void e_ShareSucc_Effect(object obj)
    {
        ViewTools.CreateFlyEffect(Btn_RewarGold.transform.position, starNum.transform.position, FlyEffType.Diamon, FlyEffNumType.Normal);
    }
    #endregion

    bool isAddViewVideo = false;

    /// <summary>
    /// Video results arrive as a VideoCallBack. A null payload or any result other than Reward is
    /// ignored.
    /// </summary>
    void OnViewVideo(object mValue)
    {
        if (mValue == null)
        {
            return;
        }

        VideoCallBack callBack = (VideoCallBack)mValue;
        if (callBack == VideoCallBack.Reward)
        {
            DoVideoReward();
        }
    }

    /// <summary>
    /// Pays out only when the slot showing is the gold video; other slot types ignore the callback.
    /// SetFlyForType marks this view as the owner of later fly events. The button is hidden at
    /// once, and the payout itself happens in YieldDoVideoReward.
    /// </summary>
    void DoVideoReward()
    {

        if (tipsType == ReportShowType.GoldViewVideo)
        {

            ViewTools.SetFlyForType(this.GetType());
            UmengUtils.m_builder.SendMessageByID(GAEventType.chenggongjiesuanshipin);
            this.Btn_RewarGold.gameObject.SetActive(false);

            ZS_CorController.CoroutineInit(ZS_CoroutineType.View_VideoBack, YieldDoVideoReward());
            if (vedioType == VedioRewardType.Gold)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_200Star_complete);
            }
            else if (vedioType == VedioRewardType.Diamond)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_5Diamond_complete);
            }

            if (UIEffect_jieshuan != null)
            {
                UIEffect_jieshuan.SetActive(false);
            }
        }
    }

    /// <summary>
    /// After 0.5 s the star counter pulses and the reward is credited: 200 stars for Gold or 5
    /// diamonds for Diamond, with a fly effect toward the star counter. SwitchTips then runs
    /// without checkBox, so the box and turntable candidates are skipped.
    /// </summary>
    private IEnumerator YieldDoVideoReward()
    {
        star_reward_Target.position = starNum.transform.position;
        yield return new WaitForSeconds(0.5f);
        star_Tween.ResetToBeginning(false);
        star_Tween.Play(true);

        if (vedioType == VedioRewardType.Gold)
        {
            ViewTools.DoConsumption(200, CurrencyType.star);
            ViewTools.CreateFlyEffect(Btn_RewarGold.transform.position, starNum.transform.position, FlyEffType.Star, FlyEffNumType.Normal);
        }
        else if (vedioType == VedioRewardType.Diamond)
        {
            ViewTools.DoConsumption(5, CurrencyType.Diamonds);
            ViewTools.CreateFlyEffect(Btn_RewarGold.transform.position, starNum.transform.position, FlyEffType.Diamon, FlyEffNumType.Normal);
        }


        SwitchTips();
    }

    /// <summary>
    /// Fills exactly one promotional slot. Everything is hidden first, then the candidates are
    /// tried until one succeeds: feature unlock; box and turntable (only with checkBox); the gold
    /// video; the ad board; and finally the gold video again. The early video attempts are skipped
    /// while tipsType is already GoldViewVideo, so just after a video reward an ad board is offered
    /// before another video.
    /// </summary>
    void SwitchTips(bool checkBox = false)
    {
        int respawnTimes = GetGameState.GetGameController.RespawnTimes1;
        bool isSpecial = false;
        this.Btn_RewarGold.gameObject.SetActive(false);//奖励按钮

        group_Christmas.SetActive(false);
        group_Daily.SetActive(false);
        group_ShieldViewVideo.SetActive(false);
        group_TipsRemoveAd.SetActive(false);
        group_Dailyno.SetActive(false);
        group_Above.SetActive(false);
        group_Top.SetActive(false);
        if (UIEffect_jieshuan != null)
        {
            UIEffect_jieshuan.SetActive(false);
        }

        if (!isSpecial)
        {
            isSpecial = DeployMainBtnFun();
            tipsType = isSpecial ? ReportShowType.MainBtnFun : tipsType;
        }

        // When the box candidate is not tried, its tips are hidden; the turntable group is hidden
        // in the same way below.
        if (!isSpecial && checkBox)
        {
            isSpecial = DeployBox();
            tipsType = isSpecial ? ReportShowType.Box : tipsType;
        }
        else
        {
            groupBox.tips.SetActive(false);
        }

        if (!isSpecial && checkBox)
        {
            isSpecial = DeployTurntable();
            tipsType = isSpecial ? ReportShowType.Turntable : tipsType;
        }
        else
        {
            group_Turntable.SetActive(false);
        }

        #region 显示问题
        // When the game controller sets isShowViewGold, the video is tried here. The next block
        // tries again if this attempt did not succeed.
        if (!isSpecial && GetGameState.GetGameController.isShowViewGold && tipsType != ReportShowType.GoldViewVideo)
        {
            //这个就是金币那个按钮
            isSpecial = DeployGoldViewVideo();
            tipsType = isSpecial ? ReportShowType.GoldViewVideo : tipsType;
        }

        if (!isSpecial && tipsType != ReportShowType.GoldViewVideo)
        {
            //这个是金币那个按钮  Btn_RewarGold的
            isSpecial = DeployGoldViewVideo();
            tipsType = isSpecial ? ReportShowType.GoldViewVideo : tipsType;
        }

        // Any earlier success hides all ad-board slots; otherwise DeployGroupEmpty picks one.
        if (!isSpecial)
        {
            isSpecial = DeployGroupEmpty();
            tipsType = isSpecial ? ReportShowType.empty : tipsType;
        }
        else
        {
            SetGroupEmptyState(false);
        }
        #endregion

        if (!isSpecial)
        {
            isSpecial = DeployGoldViewVideo();
            tipsType = isSpecial ? ReportShowType.GoldViewVideo : tipsType;
        }

        // The sparkle effect is shown only for the box or the gold video slot.
        if (isSpecial)
        {
            if (tipsType == ReportShowType.Box || tipsType == ReportShowType.GoldViewVideo)
            {
                if (UIEffect_jieshuan != null)
                {
                    UIEffect_jieshuan.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// After one second, the effect's Animator is set back to Idle and the transform is returned to
    /// the effect pool.
    /// </summary>
    void HandleSpawnStarEffect(Transform mValue)
    {
        ZS_CorController.CoroutineInit(ZS_CoroutineType.EFFECTWAIT, Wait(1, mValue));
    }

    IEnumerator Wait(float time, Transform mValue)
    {
        //去掉原有的动画
        yield return new WaitForSeconds(time);
        mValue.GetComponentInChildren<Animator>().Play("Idle");
        PoolManager.instance.poolEffect.Despwan(mValue, false);
    }

    /// <summary>
    /// Shows the reward button only when ironSource has a video ready, and clears alreadyViewVideo
    /// so the next tap can play it. When a video is ready, a roll below 30 out of 0 to 99 picks
    /// diamonds: 29 gives Diamond and 30 gives Gold. The label is refreshed even with no video
    /// ready, using the previous vedioType.
    /// </summary>
    bool DeployGoldViewVideo()
    {
        alreadyViewVideo = false;
        var hasVideo = false;
        hasVideo = IronSourceEvents.Instance.isReadyVideoAd();
        bool state = hasVideo;

        Btn_RewarGold.gameObject.SetActive(state);
        if (state)
        {

            UmengUtils.m_builder.SendMessageByID(GAEventType.zhanshijiesuanshipin);
            var rand = UnityEngine.Random.Range(0, 100);
            vedioType = rand < 30 ? VedioRewardType.Diamond : VedioRewardType.Gold;
        }

        if (vedioType == VedioRewardType.Gold)
        {
            lbl_RewarGold.text = string.Format("+{0}", 200);
            pic_RewarGold.spriteName = ViewTools.currencyIcon(AwardType.Star);

        }
        else if (vedioType == VedioRewardType.Diamond)
        {
            lbl_RewarGold.text = string.Format("+{0}", 5);
            pic_RewarGold.spriteName = ViewTools.currencyIcon(AwardType.Diamonds);
        }

        return state;
    }

    /// <summary>
    /// 视频跳目标
    /// </summary>
    /// <returns></returns>
    bool DeployShieldViewVideo()
    {
        alreadyViewVideo = false;
        var hasVideo = false;
        hasVideo = IronSourceEvents.Instance.isReadyVideoAd();
        bool state = hasVideo;

        group_ShieldViewVideo.SetActive(state);
        if (state)
        {

            UmengUtils.m_builder.SendMessageByID(GAEventType.xianshidaojushipin);
        }

        return state;
    }

    /// <summary>
    /// Removes the listeners that ViewOpen added. The listeners from ViewInit stay registered while
    /// the view is closed.
    /// </summary>
    public void ViewClose()
    {
        if (isAddViewVideo)
        {
            isAddViewVideo = false;
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }

        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_diamond, RefreshDiamon);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnRefreshStar_Get, OnGetStar);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnRefreshDiamon_Get, OnGetDiamon);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);
    }

    public string GetName()
    {
        return ViewNames.REPORT_VIEW;
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
        eventSystem.EventRegister((int)ZS_EVENT_ID.LANGUAGE_CHANGE, this);
    }

    /// <summary>
    /// Ignores events until ViewInit has run, because the label setters need the widgets to exist.
    /// </summary>
    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        if (m_gameobject == null)
        {
            return;
        }

        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (int)ZS_EVENT_ID.LANGUAGE_CHANGE:
                LanguageType languageType = (LanguageType)eventObject.m_eventObject;
                this.OnLanguageChange(languageType);
                break;
        }
    }

    /// <summary>
    /// Acts only when the last fly owner is this view, which SetBtnFun sets when an ad-board button
    /// is tapped. It then saves the board at curADBoardIndex as purchased and redraws its slot as
    /// bought.
    /// </summary>
    void OnRechargeSucess(object obj)
    {
        if (ViewTools.GetLastFlyForType() == GetType())
        {
            this.ShopDM.SavePurchaseADBoard(list_ADBoard_sheet[curADBoardIndex].ID);
            RefreshGroupEmpty(curADBoardIndex);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Score_AD);
        }
    }

    /// <summary>
    /// Once the main-button turntable timer reaches 0, the turntable group is hidden and SwitchTips
    /// picks another slot.
    /// </summary>
    private void OnTurntable_Miss_Left_Time(object obj)
    {
        if (TurnDM.left_turn_main_btn == 0)
        {
            group_Turntable.SetActive(false);
            SwitchTips();
        }
    }

    /// <summary>
    /// Acts only for flies owned by this view. The effect runs from the tapped ad-board button to
    /// the star counter; OnGetDiamon does the same toward the diamond counter.
    /// </summary>
    void OnGetStar(object obj)
    {
        if (ViewTools.GetLastFlyForType() == GetType())
        {
            effEndPos = this.starNum.transform.position;
            ViewTools.CreateFlyEffect(effStartPos, effEndPos, FlyEffType.Star, FlyEffNumType.Normal);
        }
    }

    void OnGetDiamon(object obj)
    {
        if (ViewTools.GetLastFlyForType() == GetType())
        {
            effEndPos = this.diamonNum.transform.position;
            ViewTools.CreateFlyEffect(effStartPos, effEndPos, FlyEffType.Diamon, FlyEffNumType.Normal);
        }
    }

    /// <summary>
    /// Animates the diamond label from OldDiamonCount to the current balance.
    /// </summary>
    void RefreshDiamon(object obj)
    {
        ViewTools.ShowChangeProcess(this.diamonNum, this.GetGameDataModule().OldDiamonCount, this.GetGameDataModule().GetDiamond(), 1, 1);
    }

    /// <summary>
    /// Animates the star label from OldStarCount to LocalDatabase.StarCount. The payload is cast to
    /// an int, so the event must carry an int.
    /// </summary>
    private void OnRefreshStar(object mValue)
    {
        int value = (int)mValue;
        ViewTools.ShowChangeProcess(this.starNum, GetGameDataModule().OldStarCount, LocalDatabase.StarCount, 1, 1);
    }


    /// <summary>
    /// Sets the gift-pack button state. PACKAGE fades in and then starts its color tween. ADDSTAR
    /// pops and credits the stars. UNPACKAGE shows the countdown and polls it. UNLOCK fades in and
    /// then starts its color tween. NULL hides every variant.
    /// </summary>
    private void SwitchButtonType(ButtonType buttonType)
    {
        switch (buttonType)
        {
            case ButtonType.PACKAGE:
                ActiveButton(ButtonType.PACKAGE);
                //如果是从解锁状态到开包状态的话直接scale重置会出现闪烁，先把TweenScale失效最后开启
                TweenScale _packageScale = m_buttons[ButtonType.PACKAGE].m_button.GetComponent<TweenScale>();
                _packageScale.ResetToBeginning(false);
                _packageScale.enabled = false;
                TweenColor _packageColor = m_buttons[ButtonType.PACKAGE].m_button.GetComponent<TweenColor>();
                _packageColor.ResetToBeginning(false);
                _packageColor.enabled = false;

                TweenAlpha _packageAlpha = m_buttons[ButtonType.PACKAGE].m_button.GetComponent<TweenAlpha>();
                _packageAlpha.ResetToBeginning(false);
                _packageAlpha.PlayForward();
                _packageAlpha.SetOnFinished(() =>
                {
                    _packageColor.PlayForward();
                });


                break;
            case ButtonType.ADDSTAR:
                ActiveButton(ButtonType.ADDSTAR);
                TweenScale _addstarScale = m_buttons[ButtonType.ADDSTAR].m_button.GetComponent<TweenScale>();
                _addstarScale.ResetToBeginning(false);
                _addstarScale.PlayForward();
                ModuleManager.GetExcelDataModule().SetLastLoginTime();
                // Reads NeedStar of the current package row before advancing CurrentPackageID. For
                // example, NeedStar 50 with 120 stars shows +50 and sends INCREASE_STAR with 170,
                // and the next pack uses the following row.
                var timegiftTimeConfig = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetTimegift_TimeModelInstance().GetElementById(GetGameDataModule().CurrentPackageID);
                var starNum = timegiftTimeConfig.NeedStar;
                m_buttons[ButtonType.ADDSTAR].m_text.GetComponent<UILabel>().text = "+" + starNum;
                GetGameDataModule().CurrentPackageID++;
                //increase X star
                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_ID.INCREASE_STAR, LocalDatabase.StarCount + starNum));
                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_ID.SETSTAR, null));

                Play(m_effectStarUI);
                break;
            case ButtonType.UNPACKAGE:
                ActiveButton(ButtonType.UNPACKAGE);
                RestUnpackageText();
                // Starts the polling loop; the text was already set by the line above, so the
                // countdown shows immediately.
                ZS_CorController.CoroutineInit(ZS_CoroutineType.RESET_BUTTON, Wait());
                TweenAlpha _unpackageAlpha = m_buttons[ButtonType.UNPACKAGE].m_button.GetComponent<TweenAlpha>();
                _unpackageAlpha.ResetToBeginning(false);
                _unpackageAlpha.PlayForward();
                break;
            case ButtonType.UNLOCK:
                ActiveButton(ButtonType.UNLOCK);
                TweenColor _unlockColor = m_buttons[ButtonType.UNLOCK].m_button.GetComponent<TweenColor>();
                _unlockColor.ResetToBeginning(false);
                _unlockColor.enabled = false;
                TweenAlpha _unlockAlpha = m_buttons[ButtonType.UNLOCK].m_button.GetComponent<TweenAlpha>();
                _unlockAlpha.ResetToBeginning(false);
                _unlockAlpha.PlayForward();
                _unlockAlpha.SetOnFinished(() =>
                {
                    _unlockColor.PlayForward();
                });
                break;
            case ButtonType.NULL:
                ActiveButtons(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Polls the remaining time every 0.5 s by starting itself again. At zero or below, it switches
    /// the button to PACKAGE and stops.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
        TimeSpan _timespan = RestUnpackageText();
        if (_timespan <= TimeSpan.Zero)
        {
            _timespan = TimeSpan.Zero;
            Debug.Log("可以开包了！！！");
            SwitchButtonType(ButtonType.PACKAGE);
        }
        else
        {
            ZS_CorController.CoroutineInit(ZS_CoroutineType.RESET_BUTTON, Wait());
        }
    }

    /// <summary>
    /// Formats the remaining time as HH:MM:SS from Hours, Minutes and Seconds. Hours excludes whole
    /// days, so 1 day, 2 h, 3 min and 4 s shows as 02:03:04.
    /// </summary>
    private TimeSpan RestUnpackageText()
    {
        TimeSpan _timespan = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).GetPackageTimeSpan();
        m_buttons[ButtonType.UNPACKAGE].m_text.GetComponent<UILabel>().text = _timespan.Hours.ToString("00") + ":" + _timespan.Minutes.ToString("00") + ":" + _timespan.Seconds.ToString("00");
        return _timespan;
    }

    private void ActiveButtons(bool active)
    {
        foreach (KeyValuePair<ButtonType, Button> item in m_buttons)
            item.Value.m_button.SetActive(active);
    }

    /// <summary>
    /// Activates the requested variant and deactivates the other three, so exactly one is ever
    /// visible.
    /// </summary>
    private void ActiveButton(ButtonType buttonType)
    {
        foreach (KeyValuePair<ButtonType, Button> item in m_buttons)
        {
            if (item.Key == buttonType)
                item.Value.m_button.SetActive(true);
            else
                item.Value.m_button.SetActive(false);
        }
    }

    #region 点击按钮回调
    void OnClickgroup_Turntable_Btn(GameObject obj)
    {
        //转跳抽检界面
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("m_TurntableViewModule");
    }

    public void onClickTurntable()
    {
    }

    public void onClickShowRanking()
    {
    }

    public void onClickRemoveAds_NewGroup()
    {
    }

    /// <summary>
    /// Returns early when ShowConnectTips returns true or a video was already started. Otherwise it
    /// plays the video if one is ready and logs the tap for the current slot type, or shows text
    /// 1002 if none is ready. alreadyViewVideo is set only when a video plays; the button then stays
    /// inert until a Deploy method runs again.
    /// </summary>
    void OnClick_RewarGold()
    {
        if (ViewTools.ShowConnectTips())
        {
            return;
        }

        if (alreadyViewVideo)
        {
            return;
        }
        var hasVideo = IronSourceEvents.Instance.isReadyVideoAd();
        if (hasVideo)
        {
            IronSourceEvents.Instance.showVideoAD();
            alreadyViewVideo = true;

            if (tipsType == ReportShowType.GoldViewVideo)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.dianjijiesuanshipin);
                if (vedioType == VedioRewardType.Gold)
                {
                    UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_200Star);
                }
                else if (vedioType == VedioRewardType.Diamond)
                {
                    UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_5Diamond);
                }
            }
            else if (tipsType == ReportShowType.ShieldViewVideo)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.dianjidaojushipin);
            }
        }

        if (!hasVideo)
        {

            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1002));
        }
    }

    /// <summary>
    /// Plays the press scale. Its finish callback switches to ADDSTAR, which is where the stars are
    /// credited, so the credit waits for the tween to end.
    /// </summary>
    public void OnClickPackage(GameObject gameobject)
    {
        TweenScale _packageScale = m_buttons[ButtonType.PACKAGE].m_button.GetComponent<TweenScale>();
        _packageScale.ResetToBeginning(false);
        _packageScale.PlayForward();
        _packageScale.SetOnFinished(() =>
        {
            SwitchButtonType(ButtonType.ADDSTAR);
        });

        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/libaoshousuo_sound", 1.0f);
    }

    /// <summary>
    /// Sends OPEN_PACKAGE, then swaps this view for the start view.
    /// </summary>
    public void OnClickUnLock(GameObject gameobject)
    {
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_ID.OPEN_PACKAGE, null));
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.REPORT_VIEW);
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.GAME_START_VIEW);
        Debug.Log("OnClickUnLock");
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
    }

    /// <summary>
    /// While the box panel and its unlock button are both showing, Next only opens the confirmation
    /// tips. Otherwise it returns to the start view and loads the next level. With isOpenLevelPoint
    /// on, the level starts only through OnYieldShowProp, and that is scheduled only when the
    /// current path is lit. With it off, StartNextLvl is called directly. The match type is set to
    /// Infinite before START_GAME is sent.
    /// </summary>
    public void onClickNext(GameObject gameobject)
    {
        if (groupBox.obj.activeSelf && groupBox.btn.gameObject.activeSelf)//宝箱界面
        {
            groupBox.tips.SetActive(true);
            Box_Sheet1 Config = GetGameDataModule().BoxDM.GetBoxElementByBoxID(BoxDM.curGetBoxType, GetGameDataModule().roleLvl);
            groupBox.btn.gameObject.SetActive(true);
        }
        else
        {
            Level_PathItem.IsShowNext = true;
            OnRestartGame();
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_ID.STOP_LEVEL_TIME, null));

            if (GameLauncher.instance.isOpenLevelPoint)
            {
                int curLv = ModuleManager.GetLevelDataModule().GetCurrentLevelIndex();
                if (LevelBoxDataModule.GetInstance.IsPathLight(curLv))
                {
                    ZS_CorController.CoroutineInit(ZS_CoroutineType.ShowPropUI, OnYieldShowProp(curLv + 1, true));
                }
            }

            ModuleManager.GetGameController.m_mathchType = MatchType.Infinite;
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_ID.START_GAME, GameType.LOAD));
            if (!GameLauncher.instance.isOpenLevelPoint)
            {
                ModuleManager.GetLevelDataModule().StartNextLvl(true);
            }
        }

        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_ScoreRestart);
    }

    /// <summary>
    /// Uses the same box gate as Next. Until the first level is cleared, it stops after returning
    /// to the start view. In Level mode it restarts the current level, delayed through
    /// OnYieldShowProp when isOpenLevelPoint is on. In Infinite mode it sends only START_GAME and
    /// STOP_LEVEL_TIME.
    /// </summary>
    public void onClickRestart(GameObject gameobject)
    {
        if (groupBox.obj.activeSelf && groupBox.btn.gameObject.activeSelf)
        {
            groupBox.tips.SetActive(true);
            Box_Sheet1 Config = GetGameDataModule().BoxDM.GetBoxElementByBoxID(BoxDM.curGetBoxType, GetGameDataModule().roleLvl);
            groupBox.btn.gameObject.SetActive(true);
        }
        else
        {
            Level_PathItem.IsShowNext = true;
            OnRestartGame();
            if (!ModuleManager.GetLevelDataModule().IsClearFirstLevel())
            {
                return;
            }

            if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
            {
                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_ID.STOP_LEVEL_TIME, null));
                if (GameLauncher.instance.isOpenLevelPoint)
                {
                    ZS_CorController.CoroutineInit(ZS_CoroutineType.ShowPropUI, OnYieldShowProp(ModuleManager.GetLevelDataModule().GetCurrentLevelIndex(), false));
                }
                // 进入普通界面
                ModuleManager.GetGameController.m_mathchType = MatchType.Infinite;
                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_ID.START_GAME, GameType.LOAD));
                if (!GameLauncher.instance.isOpenLevelPoint)
                {
                    ModuleManager.GetLevelDataModule().RestartCurLvl();
                }
            }
            else if (ModuleManager.GetGameController.m_mathchType == MatchType.Infinite)
            {
                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_ID.START_GAME, GameType.LOAD));
                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_ID.STOP_LEVEL_TIME, null));
            }
        }

        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_ScoreRestart);
    }

    /// <summary>
    /// Waits 0.75 s. It then either asks CustomspassViewModule and proceeds only on true, or
    /// proceeds directly. Proceeding closes LvlUI and either starts the next level or restarts the
    /// current one. levelId is passed only to the Customspass dialog.
    /// </summary>
    private IEnumerator OnYieldShowProp(int levelId, bool isNext = false)
    {
        yield return new WaitForSeconds(0.75f);
        if (GameLauncher.instance.isOpenCustomspass)
        {
            CustomspassViewModule.Show(new System.Action<bool>(result =>
            {
                if (result)
                {
                    ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.LvlUI);
                    if (isNext)
                    {
                        ModuleManager.GetLevelDataModule().StartNextLvl(true);
                    }
                    else
                    {
                        ModuleManager.GetLevelDataModule().RestartCurLvl();
                    }
                }
            }), levelId);
        }
        else
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.LvlUI);
            if (isNext)
            {
                ModuleManager.GetLevelDataModule().StartNextLvl(true);
            }
            else
            {
                ModuleManager.GetLevelDataModule().RestartCurLvl();
            }
        }
    }

    /// <summary>
    /// Uses the same box gate as Next. Otherwise it goes home, without the Next marker, and sends
    /// START_GAME only after the first level has been cleared.
    /// </summary>
    public void OnClick_btn_Home(GameObject gameobject)
    {
        if (groupBox.obj.activeSelf && groupBox.btn.gameObject.activeSelf)
        {
            groupBox.tips.SetActive(true);
            Box_Sheet1 Config = GetGameDataModule().BoxDM.GetBoxElementByBoxID(BoxDM.curGetBoxType, GetGameDataModule().roleLvl);
            groupBox.btn.gameObject.SetActive(true);
        }
        else
        {
            Level_PathItem.IsShowNext = false;
            OnRestartGame();
            if (!ModuleManager.GetLevelDataModule().IsClearFirstLevel())
            {
                return;
            }
            ModuleManager.GetGameController.m_mathchType = MatchType.Infinite;
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_ID.START_GAME, GameType.LOAD));
        }
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_ScoreHome);
    }

    /// <summary>
    /// Swaps this view for the start view. Until the first level is cleared it stops there,
    /// skipping the logo, chapter, camera and fly-in steps. After that, each flag prepared by
    /// SwitchTips triggers its fly animation and is cleared. When no start-view button was
    /// unlocked, the box flies to its column instead.
    /// </summary>
    private void OnRestartGame()
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.REPORT_VIEW);
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.GAME_START_VIEW);
        if (!ModuleManager.GetLevelDataModule().IsClearFirstLevel())
        {
            return;
        }
        ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).SetActiveLogo(false);   //过关以后不再显示logo
        ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).CanNextChapter();//是否解锁下一章
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_ID.CHANGE_CAMERA_SIZE, CameraSizeType.START));
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);

        #region 转盘 天梯 宝箱动画
        if (isOpenTurntable)
        {
            isOpenTurntable = false;
            ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).StartFlyTurntableObj();
        }

        if (isOpenGameLadder)
        {
            isOpenGameLadder = false;
            ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).StartFlyMain_Ladder();
        }

        if (openViewFun != GameStartViewModule.ViewState.view_Null)
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).StartFlyMainBtnObj(openViewFun);
        }
        else
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).FlyBoxToComlumn();
        }
        #endregion
    }

    public void OnClickShare(GameObject obj)
    {
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);

        ViewTools.ShowConnectTips();

        UmengUtils.m_builder.SendMessageByID(GAEventType.Share_End);
    }
    #endregion

    public void OnClick_RemoveAds()
    {
    }

    /// <summary>
    /// Wraps a click handler. The handler does nothing when ShowConnectTips returns true. Otherwise
    /// it records the button position as the fly start, marks this view as the fly owner, and then
    /// calls ac. obj is captured per call, so each slot keeps its own index.
    /// </summary>
    private void SetBtnFun(GameObject go, System.Action<object> ac, object obj)
    {
        UIEventListener.Get(go).onClick = (g) =>
        {
            if (ViewTools.ShowConnectTips())
            {
                return;
            }
            effStartPos = go.transform.position;
            ViewTools.SetFlyForType(this.GetType());
            if (ac != null)
            {
                ac(obj);
            }
        };
    }

    /// <summary>
    /// Buys the shop config of the ad-board row at index. The purchase is recorded later by
    /// OnRechargeSucess, which uses curADBoardIndex.
    /// </summary>
    private void OnClickShopItem(object obj)
    {
        int index = (int)obj;
        int shopId = list_ADBoard_sheet[index].shopConfigID;
        ShopDM.BuyItem(shopId);

        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Score_AD);
    }

    void SetNewbestLabel()
    {
        if (newbest != null)
        {
            newbest.GetComponent<UILabel>().text = LanguageManager.GetInfoByID(5);
        }
    }

    void SetBestLabel()
    {
        if (this.m_bestLabel != null)
        {
            this.m_bestLabel.text = LanguageManager.GetInfoByID(1033);
        }
    }

    void SetScoreLabel()
    {
        if (Score != null)
        {
            Score.GetComponent<UILabel>().text = LanguageManager.GetInfoByID(7);
        }
    }

    void SetUnlockLabel()
    {
        m_buttons[ButtonType.UNLOCK].m_text.GetComponent<UILabel>().text = LanguageManager.GetInfoByID(8);
    }

    void SetPackageLabel()
    {
        m_buttons[ButtonType.PACKAGE].m_text.GetComponent<UILabel>().text = LanguageManager.GetInfoByID(9);
    }

    void SetShareButtonLabel()
    {
        this.m_shareButtonLabel.text = LanguageManager.GetInfoByID(1037);
    }

    /// <summary>
    /// Reapplies every fixed label text from LanguageManager IDs. It runs on each opening and on
    /// every LANGUAGE_CHANGE event.
    /// </summary>
    public void OnLanguageChange(LanguageType languageType)
    {
        SetNewbestLabel();
        SetBestLabel();
        SetScoreLabel();
        SetUnlockLabel();
        SetPackageLabel();
        SetShareButtonLabel();
    }

    /// <summary>
    /// SwitchTips and its Deploy methods assign these values to tipsType to record which slot is
    /// showing.
    /// </summary>
    public enum ReportShowType
    {
        NON,                //无
        GoldViewVideo,      //金币观看视频
        ShieldViewVideo,    //视频跳过障碍
        RemoveAD,           //显示广告移除
        DoneTask,           //任务完成
        NearDoneTask,       //任务接近完成
        NearChristmas,      //临近圣诞
        NotDoneTask,        //任务未完成
        GetChristmas,       //圣诞奖励
        Ranking_Above,      //排行以上的
        Ranking_Top10,      //排行前10
        Ranking_Turntable,  //抽奖
        Box,                //宝箱
        empty,              //空白的
        MainBtnFun,         //主按钮功能
        Turntable,          //转盘
    }

    /// <summary>
    /// Gold pays 200 stars and Diamond pays 5 diamonds, as credited in YieldDoVideoReward.
    /// </summary>
    public enum VedioRewardType
    {
        Gold = 0,
        Diamond,
    }
}
