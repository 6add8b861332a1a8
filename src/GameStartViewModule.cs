/*
 * Drives the start-screen main menu. ViewInit resolves every named UI object under the launcher's
 * main UI root, wires click and toggle handlers and subscribes to dispatcher events, so it must
 * run before ViewOpen. ViewOpen refreshes per-open state and ViewClose tears part of it down. Tab
 * toggles, the centering grid and On_ShowView keep viewState, the toggles and the tab animators in
 * step. Four box slots mirror BoxDM's column data through InitBoxCloumnState and a detail panel
 * that starts, prorates and pays for unlocks. Starting a run closes this view and runs the delay
 * coroutine, which may chain ladder tutorial steps before LadderStartStep.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using KEngine;
using Com.Game.Utils;
using LocalModels;
using LocalModels.Bean;
using Object = System.Object;

/// <summary>
/// Besides the view callbacks, it receives ZS_EVENT_MANAGER events through OperateEvent for the ids
/// listed in RegisterEvents, and EventDispatcher triggers through the listeners added in ViewInit
/// and ViewOpen.
/// </summary>
public class GameStartViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    #region	------------------------ Enum ----------------------------------------
    /// <summary>
    /// Next-day button modes used by SwitchLockState: LOCK shows a countdown, UNLOCK switches to
    /// the rotating unlocked state, and NULL hides the button.
    /// </summary>
    private enum LockState
    {
        LOCK = 0,
        UNLOCK = 1,
        NULL = 2,
    }

    /// <summary>
    /// Member names double as GameObject names. OnCenterView and CenterOnHorizontal parse child
    /// names back into this enum, and ToString() of a value is the key into m_gameobjectDic and
    /// m_togDic, so renaming either side breaks the lookup. view_Null is in no dictionary.
    /// </summary>
    public enum ViewState
    {
        view_Null = -1,
        view_Main = 0,
        view_Store,
        view_Role,
        view_Theme,
        view_Options,
    }
    #endregion

    #region ------------------------ 字段属性 ------------------------------------------ 
    /// <summary>
    /// Root of the main UI, set by ViewInit; OperateEvent drops every event while it is still null.
    /// </summary>
    GameObject m_gameobject = null;
    /// <summary>
    /// Name-to-object map of the whole main UI hierarchy. Its indexer throws KeyNotFoundException
    /// if a looked-up name is absent, so every name used in ViewInit must exist under the root.
    /// </summary>
    Dictionary<string, GameObject> m_gameobjectDic;
    /// <summary>
    /// The three tab maps are keyed by ViewState.ToString() rather than by the enum, matching the
    /// string keys of m_gameobjectDic.
    /// </summary>
    Dictionary<string, UIToggle> m_togDic = new Dictionary<string, UIToggle>();
    Dictionary<string, TweenScale> m_tweenSDic = new Dictionary<string, TweenScale>();
    Dictionary<string, TweenPosition> m_TweenPDic = new Dictionary<string, TweenPosition>();
    /// <summary>
    /// Tab currently shown. It is written by the tab clicks, OnCenterView and On_SelectMainSubView,
    /// and read by SwitchSubView and CenterOnHorizontal to find the view's transform by name.
    /// </summary>
    ViewState viewState = ViewState.view_Main;
    /// <summary>
    /// Static, so other modules can reach the main scroll view without an instance; it is
    /// reassigned on every ViewInit.
    /// </summary>
    public static Transform m_MainScrollView;
    GameObject m_logo;
    UISprite MainUISprite;
    /// <summary>
    /// Gate for MainUISpriteClick. ViewOpen clears it and OnisCanClickMainUISprite sets it again
    /// one second later; RespawnGame and UPDATE_PROCESS_TO_LOCK set it at once.
    /// </summary>
    bool m_isCanOpen;
    NextDayButton m_nextDayButton;
    UIButton UnlockButton;
    UILabel CostNum;
    GameObject HAND;
    BoxCollider bgBoxCollider;
    /// <summary>
    /// Gift row received with the last role-state event in OperateEvent. UnLockHandler sends its
    /// ID, so it stays null until one of those events arrives.
    /// </summary>
    Gift_Sheet1 gift;
    UILabel starNum;
    UILabel DiamondNum;
    GameObject starObj;
    GameObject unlockedBg;
    GameObject lockedBg;
    /// <summary>
    /// Written only by OperateEvent. UnLockHandler reacts to Role_CanUnlock and Role_Lock and does
    /// nothing for any other value.
    /// </summary>
    private RoleLockType m_roleLockType;
    UIButton VideoButton;
    UILabel AddStarLabel;
    UISprite Role_RadPoint;
    GameObject RATE;
    GameObject Opition;
    UILabel PomptLabel;

    /// <summary>
    /// Keeps OnViewVideo registered at most once: ViewOpen adds it when this is false, and
    /// ViewClose removes it when this is true.
    /// </summary>
    bool isAddViewVideo;
    /// <summary>
    /// Blocks repeated taps on the video button after an ad has been shown; CheckViewVideo clears
    /// it once another ad is ready.
    /// </summary>
    bool alreadyViewVideo;
    /// <summary>
    /// Star total carried from StarPlayTween to starTweenFinished, which publishes it after the
    /// scale tween ends.
    /// </summary>
    int starCount;

    #region Ladder
    UILabel lbl_Main_Ladder_Rank_Text,
        pic_Main_Ladder_Icon, lbl_Main_Ladder_Name,
        lbl_Main_Ladder_Rank, lbl_Main_Ladder_Time;
    UISprite pic_Main_Ladder_IconBG,
        pic_Main_Ladder_Type;
    #endregion

    #region box state
    /// <summary>
    /// Box slot data taken from BoxDM.boxColumnDatas by InitBoxCloumnState. It is null before the
    /// first call, and its indices line up with boxColumnItems, box_renderTexDic and box_Pos_Arr.
    /// </summary>
    BoxDataInfo[] boxDIs;
    GameObject Panel_Box;
    BoxColumnItem[] boxColumnItems;
    /// <summary>
    /// Slot count. ViewInit fetches BoxItem1 to BoxItem4, and InitBoxCloumnState indexes
    /// boxColumnItems with boxDIs indices, so the data array must not be longer than this.
    /// </summary>
    int boxCoulumnNums = 4;
    /// <summary>
    /// Slot whose detail panel is shown or was chosen last; it starts at 0 until a slot is tapped.
    /// </summary>
    int curBoxColumeIndex;
    BoxColumnDetail boxColumnDetail;
    bool isOpenBox;
    /// <summary>
    /// Routes a video reward. While this is true a box-speedup ad is pending, so OnViewVideo_Box
    /// handles the reward and OnViewVideo returns; when it is false the reward goes the other way.
    /// </summary>
    bool isViewBoxVideo;
    /// <summary>
    /// One render-texture camera per slot index, created the first time that slot holds a box and
    /// reused by later rebuilds and by the detail panel icon.
    /// </summary>
    Dictionary<int, Camera_RenderTex> box_renderTexDic = new Dictionary<int, Camera_RenderTex>();
    /// <summary>
    /// Anchor transforms Box_Pos_1 to Box_Pos_4; RefreshDetail moves the detail panel onto the one
    /// for the selected slot.
    /// </summary>
    Transform[] box_Pos_Arr;

    /// <summary>
    /// Set by the first InitBoxCloumnState. OnLanguageChange rebuilds the slots only after that,
    /// since boxDIs is null before.
    /// </summary>
    bool isInitBoxComlun;
    #endregion
    #region 卡片解锁
    UILabel m_unlockLebal;
    UILabel m_HANDLabel;
    #endregion

    #region 主界面菜单
    UICenterOnChild centerOn_View;
    UIScrollView scroll_main;
    /// <summary>
    /// Per-tab animator plus a selected flag. On_ShowView plays on for the tab being shown and off
    /// for the one that was selected before.
    /// </summary>
    Dictionary<ViewState, MainBtnStateInfo> mainBtnStateDic = new Dictionary<ViewState, MainBtnStateInfo>();
    public class MainBtnStateInfo
    {
        public bool isSelected;
        public Animator ar;
    }

    /// <summary>
    /// Holds the unlockable tab buttons only. view_Main has no entry, so CenterOnHorizontal never
    /// treats the main view as locked and RefreshBtnFuns never changes its lock state.
    /// </summary>
    Dictionary<ViewState, MainBtnItem> btnFunDic = new Dictionary<ViewState, MainBtnItem>();
    MainBtnItem _roleBF;
    MainBtnItem _storeBF;
    MainBtnItem _themeBF;
    MainBtnItem _optionBF;
    #endregion
    #endregion

    /// <summary>
    /// Parts of the next-day button that SwitchLockState, RestText and SetNextButtonLabel update.
    /// </summary>
    private class NextDayButton
    {
        public GameObject m_button;
        public GameObject m_roleIcon;
        public GameObject m_lockSprite;
        public GameObject m_text;
    }

    /// <summary>
    /// This property and the data-module properties below look the module up again on every access
    /// instead of caching it.
    /// </summary>
    LocalModelManager localModelM
    {
        get { return ZS_Entity<LocalModelManager>.GetEntity(); }
    }

    public TurntableDataModule TurnDM
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<TurntableDataModule>(DataNames.TurntableDataModule); }
    }
    public HomepageGiftDataModule HomePageDM
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift); }
    }

    GameDataModule GetGameDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    BoxDataModule BoxDM
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule); }
    }
	
    #region 界面方法

	/// <summary>
	/// Acts on the role state that the last OperateEvent set.
	/// </summary>
	public void UnLockHandler()
    {
        if (m_roleLockType == RoleLockType.Role_CanUnlock)
        {
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1);
            // The unlock request goes out first, then REFRESHVIEW_STATE_TO_UNLOCK carrying the
            // gift. This class handles that second event itself in OperateEvent, which switches to
            // Role_Unlocked and hides the unlock button.
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENTS_ENUM.REQUEST_UNLOCK_ROLE, gift.ID));
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENTS_ENUM.REFRESHVIEW_STATE_TO_UNLOCK, gift));
        }
        if (m_roleLockType == RoleLockType.Role_Lock)
        {
            // For a locked role, shows the prompt text and replays its fade.
            PomptLabel.text = LanguageManager.GetInfoByID(22);
            PomptLabel.gameObject.SetActive(true);
            // Resetting first restarts the fade from the beginning on every tap, instead of
            // leaving a finished tween where it ended.
            PomptLabel.GetComponent<TweenAlpha>().ResetToBeginning();
            PomptLabel.GetComponent<TweenAlpha>().PlayForward();
        }
    }

    /// <summary>
    /// Runs under the GAMESTARTVIEWMODULE coroutine type, so ViewClose's RemoveCoroutine cancels it
    /// if the view closes within the second.
    /// </summary>
    IEnumerator OnisCanClickMainUISprite()
    {
        yield return new WaitForSeconds(1f);
        m_isCanOpen = true;
    }

    /// <summary>
    /// Start-of-run sequence. It opens the play view, then either runs the ladder start effect with
    /// tutorial steps 1 and 2 or goes straight to LadderStartStep. The ladder branch needs an
    /// infinite match, the ladder unlocked, no respawn, the start effect not yet shown and
    /// canOpenLadderUp set.
    /// </summary>
    public IEnumerator delay()
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.PLAY_VIEW);
        float _time = GameDefine.Ladder_StartEffect_Time;
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Infinite
            && GameDataModule.IsUnlockGameLadder()
            && !ModuleManager.GetGameDataModule().isRespawn
            && !ModuleManager.GetLadderDataModule().LadderElement.IsShowStartUpEffect
            && ModuleManager.GetGameDataModule().canOpenLadderUp)
        {
            // If task 1 is not done, its prompt is shown and the game freezes one second later.
            // LadderStartStep is then reached through the prompt's callback chain instead of
            // below.
            bool _isDoneTask = ModuleManager.GetLadderDataModule().GetLadderTask_isDone(1);
            if (!_isDoneTask)
            {
                ViewTools.Ladder_TaskStep(LanguageManager.GetInfoByID(1175).Replace("\\n", "\n"), 1, 1f, LadderStart_ClickStep_1);
                KEngine.KAsync.Start().WaitForSeconds(1f).Then(() =>
                {
                    Time.timeScale = 0f;
                });
            }
            // WaitForSeconds runs on scaled time, so once timeScale is set to 0 this wait stalls
            // until LadderStart_ClickStep_1 sets it back to 1.
            yield return new WaitForSeconds(_time);
            // Marking the effect as shown makes later starts skip the ladder branch.
            ModuleManager.GetLadderDataModule().LadderElement.SetIsShowStartUpEffect();
            if (_isDoneTask)
            {
                LadderStartStep();
            }
        }
        else
        {
            LadderStartStep();
        }
    }

    /// <summary>
    /// Step 1 callback. It records the task, resumes time and announces the step. It then shows
    /// step 2 two seconds later with time frozen again, or starts the run directly if step 2 was
    /// already done.
    /// </summary>
    void LadderStart_ClickStep_1(bool mValue)
    {
        ModuleManager.GetLadderDataModule().SetLadderTask_isDone(1, true);
        Time.timeScale = 1f;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_LadderTutorial_Step, 1);
        bool isDoneStep2 = ModuleManager.GetLadderDataModule().GetLadderTask_isDone(2);
        if (!isDoneStep2)
        {
            KEngine.KAsync.Start().WaitForSeconds(2f).Then(() =>
            {
                ViewTools.Ladder_TaskStep(LanguageManager.GetInfoByID(1176).Replace("\\n", "\n"), 2, 0f, LadderStart_ClickStep_2);
                Time.timeScale = 0f;
            });
        }
        else
        {
            LadderStartStep();
        }
    }

    /// <summary>
    /// Step 2 callback: resumes time before recording the task and starting the run.
    /// </summary>
    void LadderStart_ClickStep_2(bool mValue)
    {
        Time.timeScale = 1f;
        ModuleManager.GetLadderDataModule().SetLadderTask_isDone(2, true);
        LadderStartStep();
    }

    /// <summary>
    /// Switches to the start-up game type. After a short deferral it turns input listening back on,
    /// then either fires the infinite-mode emission and sprint or applies the selected props for
    /// level play.
    /// </summary>
    void LadderStartStep()
    {
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENTS_ENUM.CHANGE_GAME_TYPE, GameType.STARUP));
        // The 0.001 s wait defers the rest to a later update rather than running it inside this
        // call.
        KEngine.KAsync.Start().WaitForSeconds(0.001f).Then(() =>
        {
            // MainUISpriteClick, InfiniteStartGame and RespawnGame switch input listening off;
            // this turns it back on.
            ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetOpController.m_opListen.IsListen = true;
            if (ModuleManager.GetGameController.m_mathchType == MatchType.Infinite)
            {
                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENTS_ENUM.CHANGE_PLAYER_TYPE, PlayerType.EMISSION));
                PlayerController.instance.PlayerSkillSprint();
            }
            else
            {
                CheckProps();
            }
        });
    }

    /// <summary>
    /// For each prop type, a prop with a count of 0 or less is unchecked first. The following
    /// IsCheckProp test therefore consumes only props still in stock, and each consumed prop also
    /// registers its buff.
    /// </summary>
    void CheckProps()
    {
        foreach (PropsDataModule.PropType propType in Enum.GetValues(typeof(PropsDataModule.PropType)))
        {
            if (PropsDataModule.GetInstance.GetPropCount(propType) <= 0)
            {
                PropsDataModule.GetInstance.CheckProp(propType, false);
            }
            if (PropsDataModule.GetInstance.IsCheckProp(propType))
            {
                PropsDataModule.GetInstance.UseProp(propType);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, PropsDataModule.GetInstance.SwitchBuff(propType));
            }
        }
    }
    #endregion

    #region 自动生成的方法
    /// <summary>
    /// These getters index m_gameobjectDic or dereference fields set in ViewInit, so they throw if
    /// called before it.
    /// </summary>
    public int GetPanelDepath_m_MainScrollView()
    {
        return m_MainScrollView.GetComponent<UIPanel>().depth;
    }
    public UIDragScrollView GetMainDragScollview()
    {
        return MainUISprite.GetComponent<UIDragScrollView>();
    }
    public GameObject GetChapterView()
    {
        return m_gameobjectDic[LocalConstantTool.Panel_Chapter];
    }
    public GameObject GetRoleView()
    {
        return m_gameobjectDic[LocalConstantTool.view_Role];
    }
    public GameObject GetThemeView()
    {
        return m_gameobjectDic[LocalConstantTool.view_Theme];
    }
    public GameObject GetShopView()
    {
        return m_gameobjectDic[LocalConstantTool.view_Store];
    }
    /// <summary>
    /// Returns the object stored under the view_Options key.
    /// </summary>
    public GameObject GetRankingView()
    {
        return m_gameobjectDic[LocalConstantTool.view_Options];
    }
    public string GetName()
    {
        return ViewNames.GAME_START_VIEW;
    }
    public void ViewDestory()
    { }

    /// <summary>
    /// Builds all references from named objects, wires handlers, subscribes to dispatcher events
    /// and returns the root. It must run before ViewOpen or any handler here, since nearly every
    /// field is assigned in it.
    /// </summary>
    public GameObject ViewInit()
    {
        #region 赋值
        m_gameobject = GameLauncher.instance.mainUI;
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        bgBoxCollider = m_gameobjectDic[LocalConstantTool.WindowBackground].GetComponent<BoxCollider>();
        MainUISprite = m_gameobjectDic[LocalConstantTool.view_Main].GetComponent<UISprite>();
        VideoButton = m_gameobjectDic[LocalConstantTool.VideoButton].GetComponent<UIButton>();
        AddStarLabel = m_gameobjectDic[LocalConstantTool.AddStarLabel].GetComponent<UILabel>();
        unlockedBg = m_gameobjectDic[LocalConstantTool.unlockedBg];
        lockedBg = m_gameobjectDic[LocalConstantTool.lockedBg];
        m_logo = m_gameobjectDic[LocalConstantTool.TITLE];
        HAND = m_gameobjectDic[LocalConstantTool.HAND];
        RATE = m_gameobjectDic[LocalConstantTool.RATE];
        Opition = m_gameobjectDic[LocalConstantTool.Opition];
        PomptLabel = m_gameobjectDic[LocalConstantTool.PomptLabel].GetComponent<UILabel>();
        starNum = m_gameobjectDic[LocalConstantTool.starNum].GetComponent<UILabel>();
        starObj = m_gameobjectDic[LocalConstantTool.star];
        DiamondNum = m_gameobjectDic[LocalConstantTool.DiamondNum].GetComponent<UILabel>();
        Role_RadPoint = m_gameobjectDic[LocalConstantTool.Role_RadPoint].GetComponent<UISprite>();
        #region Ranking Btn
        // Ladder button parts. pic_Main_Ladder_Icon is a label, which e_RefreshLadderID fills with
        // the icon level text.
        pic_Main_Ladder_Icon = m_gameobjectDic[LocalConstantTool.pic_Main_Ladder_Icon].GetComponent<UILabel>();
        pic_Main_Ladder_IconBG = m_gameobjectDic[LocalConstantTool.pic_Main_Ladder_IconBG].GetComponent<UISprite>();
        pic_Main_Ladder_Type = m_gameobjectDic[LocalConstantTool.pic_Main_Ladder_Type].GetComponent<UISprite>();
        lbl_Main_Ladder_Rank_Text = m_gameobjectDic[LocalConstantTool.lbl_Main_Ladder_Rank_Text].GetComponent<UILabel>();
        lbl_Main_Ladder_Name = m_gameobjectDic[LocalConstantTool.lbl_Main_Ladder_Name].GetComponent<UILabel>();
        lbl_Main_Ladder_Rank = m_gameobjectDic[LocalConstantTool.lbl_Main_Ladder_Rank].GetComponent<UILabel>();
        lbl_Main_Ladder_Time = m_gameobjectDic[LocalConstantTool.lbl_Main_Ladder_Time].GetComponent<UILabel>();
        group_Main_Ladder_Normal = m_gameobjectDic[LocalConstantTool.group_Main_Ladder_Normal];
        group_Main_Ladder_NoWifi = m_gameobjectDic[LocalConstantTool.group_Main_Ladder_NoWifi];
        group_Main_Ladder_Result = m_gameobjectDic[LocalConstantTool.group_Main_Ladder_Result];
        group_Main_Ladder_RedPoint = m_gameobjectDic[LocalConstantTool.group_Main_Ladder_RedPoint];
        #endregion

        #region 体力
        btn_Fatigue = m_gameobjectDic[LocalConstantTool.btn_Fatigue].GetComponent<UIButton>();
        btn_Fatigue.onClick.Add(new EventDelegate(OnClick_Fatigue));
        #endregion

        // Looked up by literal name. The same object is fetched again below through the
        // UIScrollView_Main constant for scroll_main.
        m_MainScrollView = m_gameobjectDic["UIScrollView_Main"].transform;

        m_togDic[ViewState.view_Main.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Main].GetComponent<UIToggle>();
        m_togDic[ViewState.view_Store.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Store].GetComponent<UIToggle>();
        m_togDic[ViewState.view_Role.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Role].GetComponent<UIToggle>();
        m_togDic[ViewState.view_Theme.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Theme].GetComponent<UIToggle>();
        m_togDic[ViewState.view_Options.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Options].GetComponent<UIToggle>();

        m_TweenPDic[ViewState.view_Main.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Main].GetComponent<TweenPosition>();
        m_TweenPDic[ViewState.view_Store.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Store].GetComponent<TweenPosition>();
        m_TweenPDic[ViewState.view_Role.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Role].GetComponent<TweenPosition>();
        m_TweenPDic[ViewState.view_Theme.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Theme].GetComponent<TweenPosition>();
        m_TweenPDic[ViewState.view_Options.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Options].GetComponent<TweenPosition>();

        m_tweenSDic[ViewState.view_Main.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Main].GetComponent<TweenScale>();
        m_tweenSDic[ViewState.view_Store.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Store].GetComponent<TweenScale>();
        m_tweenSDic[ViewState.view_Role.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Role].GetComponent<TweenScale>();
        m_tweenSDic[ViewState.view_Theme.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Theme].GetComponent<TweenScale>();
        m_tweenSDic[ViewState.view_Options.ToString()] = m_gameobjectDic[LocalConstantTool.btn_Options].GetComponent<TweenScale>();

        // A toggle's onChange fires on both select and deselect, so the OnClick_* tab handlers
        // check the toggle's value before acting.
        m_gameobjectDic[LocalConstantTool.btn_Main].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Main));
        m_gameobjectDic[LocalConstantTool.btn_Store].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Store));
        m_gameobjectDic[LocalConstantTool.btn_Role].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Role));
        m_gameobjectDic[LocalConstantTool.btn_Theme].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Theme));
        m_gameobjectDic[LocalConstantTool.btn_Options].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Options));

        // Plain button clicks only play the tap sound; the tab logic runs from the toggle handlers
        // above.
        m_gameobjectDic[LocalConstantTool.btn_Main].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Main_C));
        m_gameobjectDic[LocalConstantTool.btn_Store].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Store_C));
        m_gameobjectDic[LocalConstantTool.btn_Role].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Role_C));
        m_gameobjectDic[LocalConstantTool.btn_Theme].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Theme_C));
        m_gameobjectDic[LocalConstantTool.btn_Options].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Options_C));
        centerOn_View = m_gameobjectDic[LocalConstantTool.UIGrid_Main].GetComponent<UICenterOnChild>();
        // OnCenterView turns the centered child's name into a ViewState, so grid children must be
        // named after ViewState members.
        centerOn_View.onCenter += OnCenterView;

        // Only children active at this moment are collected, in hierarchy order.
        // CenterOnHorizontal steps through this list by index, so that order is the swipe order,
        // and children activated later are never reachable by swipe.
        for (int i = 0; i < centerOn_View.transform.childCount; i++)
        {
            Transform childTran = centerOn_View.transform.GetChild(i);
            if (childTran.gameObject.active)
            {
                m_enabledViewList.Add(childTran);
            }
        }
        scroll_main = m_gameobjectDic[LocalConstantTool.UIScrollView_Main].GetComponent<UIScrollView>();
        #endregion

        #region 回调自动生成的方法
        // Tapping either the main sprite or the hand starts a run through MainUISpriteClick.
        UIEventListener.Get(MainUISprite.gameObject).onClick = MainUISpriteClick;
        UIEventListener.Get(HAND.gameObject).onClick = MainUISpriteClick;
        UIEventListener.Get(RATE.gameObject).onClick = RATESpriteClick;
        UIEventListener.Get(Opition.gameObject).onClick = OpitionSpriteClick;
        ViewTools.subscribeButtonEvent(VideoButton.gameObject, new EventDelegate(VideoSpriteClick));
        #endregion
        m_nextDayButton = new NextDayButton
        {
            m_button = m_gameobjectDic[LocalConstantTool.NextDayButton],
            m_roleIcon = m_gameobjectDic[LocalConstantTool.NextDayIcon],
            m_lockSprite = m_gameobjectDic[LocalConstantTool.NextDaySprite],
            m_text = m_gameobjectDic[LocalConstantTool.NextDayLabel]
        };
        CostNum = m_gameobjectDic[LocalConstantTool.CostNum].GetComponent<UILabel>();
        UnlockButton = m_gameobjectDic[LocalConstantTool.UnlockButton].GetComponent<UIButton>();
        ViewTools.subscribeButtonEvent(UnlockButton.gameObject, new EventDelegate(UnLockHandler));
        m_unlockLebal = m_gameobjectDic[LocalConstantTool.UnlockLebal].GetComponent<UILabel>();
        m_HANDLabel = m_gameobjectDic[LocalConstantTool.HANDLabel].GetComponent<UILabel>();
        // The prompt stays hidden until UnLockHandler shows it for a locked role.
        PomptLabel.gameObject.SetActive(false);

        #region 盒子，在主菜单
        Panel_Box = m_gameobjectDic[LocalConstantTool.Panel_Box];
        boxColumnItems = new BoxColumnItem[boxCoulumnNums];
        // Slot objects are looked up as BoxItem1 to BoxItem4. Every slot button shares
        // OnClickBoxColumn, which recovers the slot index by matching the clicked object.
        for (int i = 0; i < boxCoulumnNums; i++)
        {
            boxColumnItems[i] = m_gameobjectDic["BoxItem" + (i + 1)].GetComponent<BoxColumnItem>();
            UIEventListener.Get(boxColumnItems[i].btn.gameObject).onClick = OnClickBoxColumn;
        }
        boxColumnDetail = m_gameobjectDic[LocalConstantTool.BoxDetail].GetComponent<BoxColumnDetail>();


        lbl_FatigueTime = m_gameobjectDic[LocalConstantTool.lbl_FatigueTime].GetComponent<UILabel>();
        lblFatiguePoint = m_gameobjectDic[LocalConstantTool.FatigueNum].GetComponent<UILabel>();

        // Both the close button and the detail background close the panel. The two pay-now buttons
        // share OnClickUnlockBoxRightNow, whose cost depends on the slot state.
        UIEventListener.Get(boxColumnDetail.CloseBoxDetailButton.gameObject).onClick = OnClickSprite_BoxDetailBGBtn;
        UIEventListener.Get(boxColumnDetail.Sprite_BoxDetailBGBtn.gameObject).onClick = OnClickSprite_BoxDetailBGBtn;
        UIEventListener.Get(boxColumnDetail.openRightNowBtn_will.gameObject).onClick = OnClickUnlockBox;
        UIEventListener.Get(boxColumnDetail.openRightNowBtn_self.gameObject).onClick = OnClickUnlockBoxRightNow;
        UIEventListener.Get(boxColumnDetail.videoBtn.gameObject).onClick = OnClickViewVideoHurryUpUnlockBox;
        UIEventListener.Get(boxColumnDetail.openRightNowBtn_other.gameObject).onClick = OnClickUnlockBoxRightNow;
        UIEventListener.Get(m_gameobjectDic[LocalConstantTool.group_Main_Ladder]).onClick = OnClickSprite_Ladder;


        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_Ladder_PerSecond, e_Ladder_PerSecond);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshLadderRanking, e_RefreshLadderRanking);
        // Each refresh handler is also called once with the current data, so the labels are filled
        // before the first event arrives.
        e_RefreshLadderRanking(ModuleManager.GetLadderDataModule().listPlayer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshLadderID, e_RefreshLadderID);
        e_RefreshLadderID(ModuleManager.GetLadderDataModule().LadderElement);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.box_refreshTime, OnBoxRefreshTime);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.box_endTimer, OnBoxEndTimer);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, OnRefreshDiamond);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_SelectMainSubView, On_SelectMainSubView);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_Horizontal, e_OP_Drag_Horizontal);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_Start, e_OP_Drag_Start);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_End, e_OP_Drag_End);


        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Turntable_Miss_Left_Time, OnTurntable_Miss_Left_Time);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Turntable_Get_One, OnTurntable_Get_One);

        box_Pos_Arr = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            box_Pos_Arr[i] = m_gameobjectDic["Box_Pos_" + (i + 1)].transform;
        }
        #endregion

        #region 主菜单
        {
            // One animator per tab group. mainBtnStateDic feeds On_ShowView, and ViewClose uses it
            // to reset every animator.
            var mainBtnState = new MainBtnStateInfo();
            mainBtnState.ar = m_gameobjectDic[LocalConstantTool.Group_btn_Main].GetComponent<Animator>();
            var roleBtnState = new MainBtnStateInfo();
            roleBtnState.ar = m_gameobjectDic[LocalConstantTool.Group_btn_Role].GetComponent<Animator>();
            var storeBtnState = new MainBtnStateInfo();
            storeBtnState.ar = m_gameobjectDic[LocalConstantTool.Group_btn_Store].GetComponent<Animator>();
            var optionBtnState = new MainBtnStateInfo();
            optionBtnState.ar = m_gameobjectDic[LocalConstantTool.Group_btn_Options].GetComponent<Animator>();
            var themeBtnState = new MainBtnStateInfo();
            themeBtnState.ar = m_gameobjectDic[LocalConstantTool.Group_btn_Theme].GetComponent<Animator>();
            mainBtnStateDic[ViewState.view_Main] = mainBtnState;
            mainBtnStateDic[ViewState.view_Role] = roleBtnState;
            mainBtnStateDic[ViewState.view_Store] = storeBtnState;
            mainBtnStateDic[ViewState.view_Options] = optionBtnState;
            mainBtnStateDic[ViewState.view_Theme] = themeBtnState;
        }
        btn_Main = m_gameobjectDic[LocalConstantTool.btn_Main].transform;
        // SwitchSubView fires OnCenter_ViewState, which lands in On_ShowView.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnCenter_ViewState, On_ShowView);


        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, RefreshDiamon);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshRolePiece, e_RefreshRolePiece);
        // The handler ignores its argument, so null is enough for the initial refresh.
        e_RefreshRolePiece(null);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTime, OnRefreshTime);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_Refresh_LadderShowRewardI, e_Refresh_LadderShowRewardI);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_Refresh_LadderMainRedPoint, e_Refresh_LadderMainRedPoint);
        e_Refresh_LadderMainRedPoint(ModuleManager.GetLadderDataModule().IsMainRedPoint);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnCloseBoxWindow, OnCloseBoxWindow);

        _roleBF = m_gameobjectDic["_role"].GetComponent<MainBtnItem>();
        _storeBF = m_gameobjectDic["_store"].GetComponent<MainBtnItem>();
        _themeBF = m_gameobjectDic["_theme"].GetComponent<MainBtnItem>();
        _optionBF = m_gameobjectDic["_option"].GetComponent<MainBtnItem>();
        btnFunDic[ViewState.view_Role] = _roleBF;
        btnFunDic[ViewState.view_Store] = _storeBF;
        btnFunDic[ViewState.view_Theme] = _themeBF;
        btnFunDic[ViewState.view_Options] = _optionBF;

        Group_Btn = m_gameobjectDic["Group_Btn"];
        AnchorTopRight = m_gameobjectDic["AnchorTopRight"];
        AnchorTopLeft = m_gameobjectDic["AnchorTopLeft"];
        group_Main_Ladder = m_gameobjectDic[LocalConstantTool.group_Main_Ladder];
        other_ladder = m_gameobjectDic[LocalConstantTool.other_ladder];
        FunBtns = m_gameobjectDic[LocalConstantTool.FunBtns].transform;
        #endregion

        group_Main_Turntable = m_gameobjectDic[LocalConstantTool.group_Main_Turntable];
        group_Main_Turntable_Time_Countdown = m_gameobjectDic[LocalConstantTool.group_Main_Turntable_Time_Countdown].GetComponent<UILabel>();
        group_Main_Turntable_Remain = m_gameobjectDic[LocalConstantTool.group_Main_Turntable_Remain].GetComponent<UILabel>();
        UIEventListener.Get(group_Main_Turntable).onClick = OnClickTurntable;


        #region 主菜单限时商店
        group_Main_Sale = m_gameobjectDic[LocalConstantTool.group_Main_Sale];
        group_Main_Sale_Time_Countdown = m_gameobjectDic[LocalConstantTool.group_Main_Sale_Time_Countdown].GetComponent<UILabel>();
        UIEventListener.Get(group_Main_Sale).onClick = OnClickgroup_Main_Sale;

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_HomepageGiftLimitTImer, On_HomepageGiftLimitTImer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ShopGiftLimitTImer, On_ShopGiftLimitTImer);
        #endregion

        panel_chapter = m_gameobjectDic[LocalConstantTool.Panel_Chapter];
        chapter_leftBtn = m_gameobjectDic[LocalConstantTool.Chapter_Button_Left].GetComponent<UIButton>();
        chapter_rightBtn = m_gameobjectDic[LocalConstantTool.Chapter_Button_Right].GetComponent<UIButton>();
        Btn_InfiniteStart = m_gameobjectDic[LocalConstantTool.Btn_InfiniteStart].GetComponent<UIButton>();
        Btn_InfiniteStart.onClick.Add(new EventDelegate(OnClickInfiniteStart));
        UIEventListener.Get(chapter_leftBtn.gameObject).onClick = OnClickChapterLeftBtn;
        UIEventListener.Get(chapter_rightBtn.gameObject).onClick = OnClickChapterRightBtn;
        chapter_Desc = m_gameobjectDic[LocalConstantTool.Chapter_Desc].GetComponent<UILabel>();

        // Four chapter markers, each with a highlight object named with a _1 suffix.
        // On_ChangeChapter_ing shows as many markers as there are chapters, at most four.
        int cpN = 4;
        chapter_sign_ps = new GameObject[cpN];
        chapter_sign_ps_ch = new GameObject[cpN];
        for (int i = 0; i < cpN; i++)
        {
            chapter_sign_ps[i] = m_gameobjectDic[LocalConstantTool.Chapter_Sign_P_ + (i + 1)];
            chapter_sign_ps_ch[i] = m_gameobjectDic[LocalConstantTool.Chapter_Sign_P_ + (i + 1) + "_1"];
        }
        Sign_Points = m_gameobjectDic[LocalConstantTool.Sign_Points].GetComponent<UIGrid>();

        // On_EnterChapterLvl starts a level run through OnEnterChapterLVL;
        // On_ChangeChapterComplete refreshes the arrows, markers and title.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_EnterChapterLvl, OnEnterChapterLVL);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ChangeChapterComplete, On_ChangeChapter_ing);


        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RefreshFatigueCoolDown, RefreshFatigueCoolDown);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_fatiguePoint, OnRefresh_fatiguePoint);
        // Initial fatigue label from the current value, before the first Refresh_fatiguePoint
        // event.
        OnRefresh_fatiguePoint(ModuleManager.GetGameDataModule().FatiguePoint);

        return m_gameobject;
    }

    GameObject Group_Btn;
    GameObject AnchorTopRight;
    GameObject AnchorTopLeft;
    GameObject group_Main_Ladder;
    GameObject other_ladder;
    Transform btn_Main;
    Transform FunBtns;

    GameObject group_Main_Turntable;
    UILabel group_Main_Turntable_Time_Countdown;
    UILabel group_Main_Turntable_Remain;

    GameObject group_Main_Sale;
    UILabel group_Main_Sale_Time_Countdown;
    UILabel lbl_FatigueTime;
    UILabel lblFatiguePoint;

    GameObject panel_chapter;
    UIButton chapter_leftBtn;
    UIButton chapter_rightBtn;
    UILabel chapter_Desc;
    GameObject[] chapter_sign_ps;
    GameObject[] chapter_sign_ps_ch;
    UIGrid Sign_Points;
    #region View_Main界面相关
    GameObject group_Main_Ladder_Normal;
    GameObject group_Main_Ladder_NoWifi;
    GameObject group_Main_Ladder_Result;
    GameObject group_Main_Ladder_RedPoint;
    UIButton Btn_InfiniteStart;
    UIButton btn_Fatigue;
    #endregion

    #endregion

    #region 主菜单相互拖动----------begin
    /// <summary>
    /// Drag state for e_OP_Drag_Horizontal. mDifference is the first sample of a drag, mLastPos is
    /// the previous offset from it, and mMomentum is the smoothed motion.
    /// </summary>
    protected Vector3 mLastPos;
    Vector3 mDifference;
    protected Vector3 mMomentum = Vector3.zero;
    public UIScrollView.Movement movement = UIScrollView.Movement.Horizontal;
    List<Transform> m_enabledViewList = new List<Transform>();
    #endregion

    /// <summary>
    /// Set when a drag passes the scroll limits. Further samples of that drag are ignored until
    /// e_OP_Drag_Start or e_OP_Drag_End clears it.
    /// </summary>
    bool notDrag;
    bool isInitAudio;
    bool isFirst = true;

    void OnRefreshDiamond(object data)
    {

    }
    #region 自动生成的方法
    /// <summary>
    /// Per-open refresh. It shows the chapter panel and level UI, arms the video listeners and the
    /// one-second tap gate, sets the next-day button, applies a pending role unlock and reloads box
    /// data. It then refreshes labels, tabs and menu sections and decides whether to jump straight
    /// into the first level or the ladder view.
    /// </summary>
    public void ViewOpen()
    {
        panel_chapter.SetActive(true);
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.LvlUI);

        GetGameDataModule().MainUIState = 1;

        // OnViewVideo is added at most once across opens, while OnViewVideo_Box is added on every
        // open and removed in ViewClose. isViewBoxVideo is cleared so that a fresh open routes
        // rewards to the star reward.
        if (!isAddViewVideo)
        {
            isAddViewVideo = true;
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }
        isViewBoxVideo = false;
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Box);
        // The one-second coroutine is started before the flag is cleared, and it sets the flag
        // back to true, so main-sprite taps are ignored for the first second after opening.
        ZS_CorController.CoroutineInit(ZS_CoroutineType.GAMESTARTVIEWMODULE, OnisCanClickMainUISprite());
        m_isCanOpen = false;

        // While the next-day gift has not been pulled, the button is in the UNLOCK state if
        // IsNextDay says so and shows a countdown otherwise; once the gift is pulled, the button
        // is hidden.
        if (!GetGameDataModule().PullNextDay)
        {
            GetGameDataModule().GetFirstLoginTime();
            if (GetGameDataModule().IsNextDay())
            {
                SwitchLockState(LockState.UNLOCK);
            }
            else
            {
                SwitchLockState(LockState.LOCK);
            }
        }
        else
        {
            SwitchLockState(LockState.NULL);
        }
        starNum.text = LocalDatabase.StarCount.ToString();
        OnLanguageChange(ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);

        // The pending role unlock is -1 when there is none. It is applied and cleared only when
        // this view counts as opened and the game controller and its select script exist;
        // otherwise it stays for a later open.
        int RoleReadyToUnlockID = GetGameDataModule().RoleReadyToUnlockID;
        if (RoleReadyToUnlockID != -1)
        {
            ZSController mGoController = ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController;
            if (ZS_Entity<ZS_ViewSystemController>.GetEntity().IsOpened(ViewNames.GAME_START_VIEW) && mGoController != null && mGoController.selectScript != null)
            {
                mGoController.selectScript.SelectAndUnlcokRole(RoleReadyToUnlockID);
                GetGameDataModule().SetRoleReadyToUnlockID(-1);
            }
        }

        //初始化boxID, config表和数据
        GetGameDataModule().BoxDM.InitBoxData();

        // BoxManager is initialised here only when gameUISystem is 0.
        if (GameLauncher.instance.gameUISystem == 0)
        {
             BoxManager.Instance.Init();
        }

        // The slot rebuild is deferred three frames. Until it runs boxDIs is null, and only
        // OnLanguageChange checks for that, through isInitBoxComlun.
        KEngine.KAsync.Start().WaitForFrames(3).Then(() =>
        {
            InitBoxCloumnState();
        });

        // One frame later every tab button's sprite width is forced to 110.
        KEngine.KAsync.Start().WaitForFrames(1).Then(() =>
        {
            m_gameobjectDic[LocalConstantTool.btn_Main].GetComponent<UISprite>().width = 110;
            m_gameobjectDic[LocalConstantTool.btn_Store].GetComponent<UISprite>().width = 110;
            m_gameobjectDic[LocalConstantTool.btn_Role].GetComponent<UISprite>().width = 110;
            m_gameobjectDic[LocalConstantTool.btn_Theme].GetComponent<UISprite>().width = 110;
            m_gameobjectDic[LocalConstantTool.btn_Options].GetComponent<UISprite>().width = 110;
        });
        // The diamond label, ladder group, tab locks and menu sections are refreshed on every
        // open.
        RefreshDiamon(null);

        SwitchLadderGroup();

        RefreshBtnFuns();
        InitMyMenu();
        TurnDM.InitTurnMissLeftTime();
        HomePageDM.CheckHomepageGameTimes();

        #region Banner
        // The banner is hidden now, and again five frames later unless something set
        // isCanShowBanner in between. ViewClose sets it back to true.
        GameDataModule.isCanShowBanner = false;
        ADBannerManager.Instance.HideBanner();
        KEngine.KAsync.Start().WaitForFrames(5).Then(() =>
        {
            if (!GameDataModule.isCanShowBanner)
            {
                ADBannerManager.Instance.HideBanner();
            }
        });
        #endregion

        #region FirstShow
        // If the first level has not been cleared, a level run starts right away through
        // On_EnterChapterLvl, whose handler here ignores the argument. Otherwise, with local time
        // available and the theme tab unlocked, a pending ladder reward switches to the ladder
        // view after 0.1 s. That happens only while this view is still open and neither the sale
        // view nor the ladder view is.
        if (!ModuleManager.GetLevelDataModule().IsClearFirstLevel())
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, "1|1");
        }
        else if (LocalTime.HaveLocal && GameDataModule.IsUnlockMainBtn(ViewState.view_Theme))
        {
            KEngine.KAsync.Start().WaitForSeconds(0.1f).Then(() =>
            {
                if (ModuleManager.GetLadderDataModule().ShowRewardID != -1
                    && ZS_Entity<ZS_ViewSystemController>.GetEntity().IsOpened(ViewNames.GAME_START_VIEW)
                    && !ZS_Entity<ZS_ViewSystemController>.GetEntity().IsOpened(ViewNames.SaleViewModule)
                    && !ZS_Entity<ZS_ViewSystemController>.GetEntity().IsOpened(ViewNames.LadderUI))
                {
                    ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
                    ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.LadderUI);
                }
            });
        }
        #endregion
    }

    public void CanNextChapter()
    {
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Level
            && ModuleManager.GetLevelDataModule().IsUnLockLastLvl_CurChapter()
            && !ModuleManager.GetLevelDataModule().IsHasNextLvl())
        {
        }
    }

    /// <summary>
    /// Arranges the menu sections. With showShareBtn fixed at false, the button group, anchors and
    /// chapter panel are shown. The box panel needs the column unlocked and IsCanGetBox, the ladder
    /// group needs the ladder unlocked, and the turntable needs time left and fewer than 20 turns
    /// used. It ends by refreshing the chapter arrows and hiding the hand.
    /// </summary>
    void InitMyMenu()
    {
        bool showShareBtn = false;
        Group_Btn.SetActive(!showShareBtn);

        Panel_Box.SetActive(GameDataModule.IsUnlockBoxColumn());
        AnchorTopRight.SetActive(!showShareBtn);
        AnchorTopLeft.SetActive(!showShareBtn);
        group_Main_Ladder.SetActive(!showShareBtn && GameDataModule.IsUnlockGameLadder());
        group_Main_Turntable.SetActive(TurnDM.left_turn_main_btn != 0 && TurnDM.TurnTimes < 20 && !showShareBtn);
        // Shows the remaining turns out of 20: with TurnTimes at 5 the label reads 15/20.
        group_Main_Turntable_Remain.text = string.Format("{0}/{1}", 20 - TurnDM.TurnTimes, 20);
        group_Main_Sale.SetActive(HomePageDM.IsCanShowBtn());
        // Runs after the SetActive above, so IsCanGetBox being false hides the panel even when the
        // column is unlocked.
        if (!BoxDM.IsCanGetBox)
        {
            Panel_Box.gameObject.SetActive(false);
        }
        panel_chapter.SetActive(!showShareBtn);
        chapter_Desc.text = LanguageManager.GetInfoByID(GetGameDataModule().LevelDM.GetChapterDataElement(GetGameDataModule().LevelDM.curChapter).data.name);

        On_ChangeChapter_ing(null);
        SetHandState(false);
    }

    /// <summary>
    /// Hides the hand through alpha while leaving its object active. The main sprite's collider is
    /// enabled only when the hand is shown, so taps on the main sprite reach MainUISpriteClick only
    /// in that state.
    /// </summary>
    void SetHandState(bool stat)
    {
        if (stat)
        {
            HAND.GetComponent<UISprite>().alpha = 1.0f;
        }
        else
        {
            HAND.GetComponent<UISprite>().alpha = 0f;
        }
        MainUISprite.GetComponent<BoxCollider>().enabled = stat;
    }
    /// <summary>
    /// Applies lock visuals to each unlockable tab, then sets the scroll limits from unlock
    /// progress. It recenters on the main view and plays its on animation. FunBtns is shown once at
    /// least one tab is unlocked.
    /// </summary>
    void RefreshBtnFuns()
    {
        foreach (var item in btnFunDic)
        {
            var isUnlock = GameDataModule.IsUnlockMainBtn(item.Key);
            item.Value.SetUnlockState(isUnlock);
        }

        // Max is tier 1 while Role is locked, tier 2 while Role is open but Store is locked, and
        // tier 3 when both are open. Min follows the same pattern with Theme and Options.
        if (!GameDataModule.IsUnlockMainBtn(ViewState.view_Role))
        {
            GameDefine.UI_mainScrollPositionX_Max = GameDefine.UI_mainScrollPositionX_Max_1;
        }
        else if (!GameDataModule.IsUnlockMainBtn(ViewState.view_Store))
        {
            GameDefine.UI_mainScrollPositionX_Max = GameDefine.UI_mainScrollPositionX_Max_2;
        }
        else
        {
            GameDefine.UI_mainScrollPositionX_Max = GameDefine.UI_mainScrollPositionX_Max_3;
        }

        if (!GameDataModule.IsUnlockMainBtn(ViewState.view_Theme))
        {
            GameDefine.UI_mainScrollPositionX_Min = GameDefine.UI_mainScrollPositionX_Min_1;
        }
        else if (!GameDataModule.IsUnlockMainBtn(ViewState.view_Options))
        {
            GameDefine.UI_mainScrollPositionX_Min = GameDefine.UI_mainScrollPositionX_Min_2;
        }
        else
        {
            GameDefine.UI_mainScrollPositionX_Min = GameDefine.UI_mainScrollPositionX_Min_3;
        }

        On_SelectMainSubView(ViewState.view_Main);
        mainBtnStateDic[ViewState.view_Main].ar.Play("on");

        if (!GameDataModule.IsUnlockMainBtn_One())
        {
            FunBtns.gameObject.SetActive(false);
        }
        else
        {
            FunBtns.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The left and right arrows are enabled only when chapter curChapter-1 or curChapter+1 exists.
    /// With 3 chapters and curChapter 2, markers 0 to 2 are shown, marker 3 is hidden, and only the
    /// highlight at index 1 is on. Reposition then re-lays the grid around the hidden markers.
    /// </summary>
    void On_ChangeChapter_ing(object obj)
    {
        RefreshChapter_Desc();

        int numLeft = GetGameDataModule().LevelDM.curChapter - 1;
        int numRight = GetGameDataModule().LevelDM.curChapter + 1;
        bool b1 = GetGameDataModule().LevelDM.GetChapterDataElement(numLeft) != null;
        bool b2 = GetGameDataModule().LevelDM.GetChapterDataElement(numRight) != null;
        chapter_leftBtn.isEnabled = b1;
        chapter_rightBtn.isEnabled = b2;

        int count = GetGameDataModule().LevelDM.chapterDic.Count;
        for (int i = 0; i < chapter_sign_ps.Length; i++)
        {
            bool enable = i < count;
            chapter_sign_ps[i].SetActive(enable);
            chapter_sign_ps_ch[i].SetActive(GetGameDataModule().LevelDM.curChapter == (i + 1));
        }
        Sign_Points.Reposition();
    }
    /// <summary>
    /// Skips when chapter_Desc is still unassigned, so OnLanguageChange can call it before
    /// ViewInit.
    /// </summary>
    void RefreshChapter_Desc()
    {
        if (chapter_Desc != null)
            chapter_Desc.text = LanguageManager.GetInfoByID(GetGameDataModule().LevelDM.GetChapterDataElement(GetGameDataModule().LevelDM.curChapter).data.name);
    }

    /// <summary>
    /// Starts a level run. It shows the hand and enables the main collider, hides the chapter
    /// panel, sends analytics and builds the level map. It then closes this view, starts delay, and
    /// allows fatigue to be spent.
    /// </summary>
    void OnEnterChapterLVL(object obj)
    {
        SetHandState(true);
        panel_chapter.SetActive(false);

        UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Play.Replace("XXX", ModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID.ToString()));
        UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_jinru_cishu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_jinru_renshu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);

        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_CreateLevelMap, null);
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
        // Registered after CloseView. ViewClose removes coroutines of this type, so this order
        // keeps delay alive if closing the view runs ViewClose.
        ZS_CorController.CoroutineInit(ZS_CoroutineType.GAMESTARTVIEWMODULE, delay());
        ModuleManager.GetGameController.GetOpController.canCostFatigue = true;
    }
    #endregion

    #region ladder

    private void OnRefreshTime(object mValue)
    {
        SwitchLadderGroup();
    }

    private void e_Refresh_LadderMainRedPoint(object mValue)
    {
        // Hides the red point whatever value is passed; SwitchLadderGroup is what shows it.
        group_Main_Ladder_RedPoint.SetActive(false);
    }

    private void e_Refresh_LadderShowRewardI(object mValue)
    {
        SwitchLadderGroup();
    }

    /// <summary>
    /// Shows exactly one ladder group. NoWifi appears without local time. Result appears together
    /// with the red point when a reward ID other than -1 is pending. Otherwise Normal appears. Only
    /// e_Refresh_LadderMainRedPoint switches the red point off.
    /// </summary>
    private void SwitchLadderGroup()
    {
        group_Main_Ladder_Normal.SetActive(false);
        group_Main_Ladder_NoWifi.SetActive(false);
        group_Main_Ladder_Result.SetActive(false);
        if (!LocalTime.HaveLocal)
            group_Main_Ladder_NoWifi.SetActive(true);
        else
        {
            if (ModuleManager.GetLadderDataModule().ShowRewardID != -1)
            {
                group_Main_Ladder_Result.SetActive(true);
                group_Main_Ladder_RedPoint.SetActive(true);
            }
            else
            {
                group_Main_Ladder_Normal.SetActive(true);
            }
        }
    }

    private void e_RefreshRolePiece(object mValue)
    {
        Role_RadPoint.gameObject.SetActive(ModuleManager.GetRoleDataModule().HaveCanUnlock());
    }

    private void e_RefreshLadderRanking(object mValue)
    {
        pic_Main_Ladder_Type.spriteName = ViewTools.GetLadderTypeIcon(ModuleManager.GetLadderDataModule().GetMyLadderType);
        lbl_Main_Ladder_Rank.text = ModuleManager.GetLadderDataModule().GetMyRanking().ToString();
        lbl_Main_Ladder_Rank_Text.text = ViewTools.GetLadderThInfo(ModuleManager.GetLadderDataModule().GetMyRanking());
    }

    /// <summary>
    /// The icon and icon level come from the module's current element, and the name from the
    /// element passed in. ladderName holds a numeric text ID, and int.Parse throws FormatException
    /// if it is not one.
    /// </summary>
    private void e_RefreshLadderID(object mValue)
    {
        LadderDataElement element = mValue as LadderDataElement;
        pic_Main_Ladder_IconBG.spriteName = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
        pic_Main_Ladder_Icon.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
        lbl_Main_Ladder_Name.text = LanguageManager.GetInfoByID(int.Parse(element.LadderData.ladderName));
    }

    /// <summary>
    /// Formats seconds as hh:mm:ss, so 3725 gives 01:02:05; a value of 0 clears the label.
    /// </summary>
    private void e_Ladder_PerSecond(object mValue)
    {
        int timeLeft = (int)mValue;
        var str = string.Format("{0:d2}:{1:d2}:{2:d2}", timeLeft / (60 * 60), (timeLeft % (60 * 60)) / 60, timeLeft % 60);
        lbl_Main_Ladder_Time.text = timeLeft == 0 ? string.Empty : str;
    }

    /// <summary>
    /// Does nothing when ShowConnectTips returns true, and opens the ladder view only when local
    /// time is available.
    /// </summary>
    private void OnClickSprite_Ladder(object mObject)
    {
        if (ViewTools.ShowConnectTips())
            return;

        if (LocalTime.HaveLocal)
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
            ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.LadderUI);
        }
    }

    public Vector3 GetLadderGroupPosition()
    {
        return group_Main_Ladder_Normal.transform.position;
    }

    #endregion

    /// <summary>
    /// Restarts a run after a respawn. It forces the open gate so that MainUISpriteClick passes
    /// that check; that method closes the view and starts delay. The rest hides the chapter panel,
    /// shows the hand and turns input listening off again.
    /// </summary>
    public void RespawnGame()
    {
        if (!GetGameDataModule().isRespawn)
            return;

        m_isCanOpen = true;
        MainUISpriteClick(null);
        SetHandState(true);
        panel_chapter.SetActive(false);
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
        ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetOpController.m_opListen.IsListen = false;
    }

    #region 宝箱

    #region 界面操作

    /// <summary>
    /// Rebuilds every slot from boxDIs. Empty slots hide their info and button, unlocked slots show
    /// the open state and animation, and the unlocking slot shows its timer, cost and opening
    /// effect. Locked slots show the lock state with the idle animation, or the birth animation if
    /// the slot is the one flying in. Arrow prompts show on existing slots only while no box is
    /// unlocking or unlocked, except that unlocked slots always show theirs.
    /// </summary>
    void InitBoxCloumnState()
    {
        isInitBoxComlun = true;
        boxDIs = GetGameDataModule().BoxDM.boxColumnDatas;
        SetBoxColumnDetailState(false);

        bool ishaveUnlocking = BoxDM.GetUnlockingBoxDataInfo() != null;
        bool ishaveUnlocked = BoxDM.GetUnlocedBoxDataInfo() != null;
        for (int i = 0; i < boxDIs.Length; i++)
        {
            boxColumnItems[i].boxID = boxDIs[i].boxID;
            boxColumnItems[i].info.SetActive(boxDIs[i].isExist);
            boxColumnItems[i].btn.gameObject.SetActive(boxDIs[i].isExist);
            if (boxDIs[i].isExist)
            {
                boxColumnItems[i].arrowPrompt.SetActive(!ishaveUnlocking && !ishaveUnlocked);

                // Looks the table row up by box id alone, whereas RefreshDetail looks rows up by
                // id and role level.
                Box_Sheet1 _box = ZS_Entity<LocalModelManager>.GetEntity().GetBox_Sheet1ModelInstance().GetElementById(boxDIs[i].boxID);

                // info 初始化
                if (!box_renderTexDic.ContainsKey(i))
                {
                    // Created once per slot index and kept, so later rebuilds only reload the box
                    // model into it.
                    box_renderTexDic[i] = Camera_RenderTex.LoadRenderTex(boxColumnItems[i].info.transform);
                }
                box_renderTexDic[i].LoadBox(Camera_RenderTex.boxPath, _box.icon);
                boxColumnItems[i].boxState.SetActive(true);
                boxColumnItems[i].iconTex.mainTexture = box_renderTexDic[i].RenderTex;

                if (boxDIs[i].unlockState == BoxDataInfo.BoxStateType.UnLocked)
                {
                    SetBoxColumnState(boxColumnItems[i], true, false, false);
                    box_renderTexDic[i].PlayAnim(BoxAnimType.Open3.ToString(), 1.0f);

                    boxColumnItems[i].arrowPrompt.SetActive(true);
                    SetBoxArrowState(boxColumnItems[i], false, true);
                }
                else if (boxDIs[i].unlockState == BoxDataInfo.BoxStateType.Unlocking)
                {
                    SetBoxColumnState(boxColumnItems[i], false, false, true);
                    boxColumnItems[i].CDLabel.text = _box.time + " " + LanguageManager.GetInfoByID(1006);
                    boxColumnItems[i].costLabel.text = _box.openCost.ToString();
                    // judge is false, so a left time of 0 does not call RefreshBoxColumn, which
                    // would run this method again from inside itself.
                    RefreshTime(boxDIs[i].leftTime, false);

                    box_renderTexDic[i].PlayAnim(BoxAnimType.Opening.ToString(), 1.0f);
                    boxColumnItems[i].EffOpening.SetActive(true);
                }
                else
                {
                    // A slot flagged by SetBoxIconOnResult plays the birth animation and hides its
                    // arrow. PlayBornBox rebuilds the slots afterwards, landing the slot in the
                    // idle branch.
                    if (isFlyBox && curFlyBoxColumn != null && boxColumnItems[i] == curFlyBoxColumn)
                    {
                        box_renderTexDic[i].PlayAnim(BoxAnimType.Bron1.ToString(), flyBoxTime);
                        ZS_CorController.CoroutineInit(ZS_CoroutineType.Box_Flying, PlayBornBox(box_renderTexDic[i]));
                        boxColumnItems[i].arrowPrompt.SetActive(false);
                        SetBoxColumnState(boxColumnItems[i], false, false, false);
                    }
                    else
                    {
                        box_renderTexDic[i].PlayAnim(BoxAnimType.Ilde.ToString(), 1.0f);
                        SetBoxColumnState(boxColumnItems[i], false, true, false);
                    }
                    boxColumnItems[i].lockTimeLabel.text = _box.time + " " + LanguageManager.GetInfoByID(1006);

                    SetBoxArrowState(boxColumnItems[i], true, false);
                }
            }
            else
            {
                boxColumnItems[i].arrowPrompt.SetActive(false);
            }
        }
    }

    /// <summary>
    /// After 1.3 s the fly flag is cleared before the rebuild, so InitBoxCloumnState takes the idle
    /// branch instead of starting this coroutine again.
    /// </summary>
    IEnumerator PlayBornBox(Camera_RenderTex cr)
    {
        yield return new WaitForSeconds(1.3f);
        isFlyBox = false;
        cr.PlayAnim(BoxAnimType.Ilde.ToString(), 1.0f);
        InitBoxCloumnState();
    }

    void SetBoxArrowState(BoxColumnItem bi, bool state1, bool state2)
    {
        bi.arrowLabelLocked.SetActive(state1);
        bi.arrowLabelUnlocked.SetActive(state2);
    }

    void SetBoxColumnState(BoxColumnItem bi, bool openState, bool lockState, bool timingState)
    {
        bi.openObj.SetActive(openState);
        bi.lockObj.SetActive(lockState);
        bi.timingObj.SetActive(timingState);
    }

    #endregion

    /// <summary>
    /// Undoes per-open state. It closes the level UI and removes this view's coroutines and video
    /// listeners. It also puts the main button back at its rest scale and position, allows the
    /// banner again and returns every tab animator to its default state.
    /// </summary>
    public void ViewClose()
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.LvlUI);
        GetGameDataModule().MainUIState = 0;

        // Removes the coroutines registered under this type, which covers the one-second gate, the
        // next-day countdown Wait and delay.
        ZS_CorController.RemoveCoroutine(ZS_CoroutineType.GAMESTARTVIEWMODULE);

        if (isAddViewVideo)
        {
            isAddViewVideo = false;
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }

        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Box);

        btn_Main.localScale = Vector3.one;
        btn_Main.parent.localPosition = new Vector3(0, 88.98438f, 0);
        #region Banner
        GameDataModule.isCanShowBanner = true;
        #endregion

        foreach (var item in mainBtnStateDic)
        {
            item.Value.ar.Play("New State");
        }
    }
    #region 视频
    /// <summary>
    /// Shows the video button only when an ad is ready, and in that case clears alreadyViewVideo so
    /// the button can be used again. The label is fixed at +100, the amount YieldDoVideoReward
    /// adds.
    /// </summary>
    void CheckViewVideo()
    {
        bool isShow = IronSourceEvents.Instance.isReadyVideoAd();
        VideoButton.gameObject.SetActive(isShow);
        AddStarLabel.text = "+" + 100;
        if (isShow)
        {
            alreadyViewVideo = false;
        }
    }

    /// <summary>
    /// Handles rewards only while a box-speedup ad is pending. A Reward callback clears the flag,
    /// passes 3600 to BoxManager.CutTime, and opens a box window with one of two messages chosen by
    /// the result.
    /// </summary>
    void OnViewVideo_Box(object mValue)
    {
        if (!isViewBoxVideo)
        {
            return;
        }

        if (mValue == null) { return; }
        VideoCallBack state = (VideoCallBack)mValue;

        if (state == VideoCallBack.Reward)
        {
            isViewBoxVideo = false;
            bool isOk = BoxManager.Instance.CutTime(3600);
            UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_BoxTime_complete);
            ViewTools.OpenBoxWindUI(LanguageManager.GetInfoByID( isOk ? 1126 : 1125));
        }
    }
    /// <summary>
    /// Star-reward path. It returns while a box ad is pending, leaving that reward to
    /// OnViewVideo_Box.
    /// </summary>
    void OnViewVideo(object mValue)
    {
        if (isViewBoxVideo)
        {
            return;
        }

        if (mValue == null) { return; }
        VideoCallBack state = (VideoCallBack)mValue;
        if (state == VideoCallBack.Reward)
        {
            DoVideoReward();
        }
    }

    void DoVideoReward()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.WATCHSETTLEVIDEO);

        KEngine.KAsync.Start().Coroutine(YieldDoVideoReward());
    }

    /// <summary>
    /// After one second, refreshes the video button and distributes AddStarByVideo with the current
    /// star count plus 100. OperateEvent then runs StarPlayTween, and when its tween ends
    /// STAR_CHANGER updates the star label with that total.
    /// </summary>
    IEnumerator YieldDoVideoReward()
    {
        yield return new WaitForSeconds(1.0f);
        CheckViewVideo();
		int _starCount = LocalDatabase.StarCount + 100;
		ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENTS_ENUM.AddStarByVideo,_starCount));
    }   
    #endregion

    #region 事件相应
    /// <summary>
    /// OperateEvent receives only these eight ids through this registration.
    /// </summary>
    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
        eventSystem.EventRegister((int)ZS_EVENTS_ENUM.REFRESHVIEW_STATE_FROM_GIFPACK_SYSTEM, this);
        eventSystem.EventRegister((int)ZS_EVENTS_ENUM.REFRESHVIEW_STATE_TO_UNLOCK, this);
        eventSystem.EventRegister((int)ZS_EVENTS_ENUM.REFRESHVIEW_STATE_TO_LOCK, this);
        eventSystem.EventRegister((int)ZS_EVENTS_ENUM.REFRESHVIEW_STATE_TO_UNLOCKED, this);
        eventSystem.EventRegister((int)ZS_EVENTS_ENUM.STAR_CHANGER, this);
        eventSystem.EventRegister((int)ZS_EVENTS_ENUM.UPDATE_PROCESS_TO_LOCK, this);
        eventSystem.EventRegister((int)ZS_EVENTS_ENUM.LANGUAGECHANGE, this);
        eventSystem.EventRegister((int)ZS_EVENTS_ENUM.AddStarByVideo, this);
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        if (m_gameobject == null)
            return;

        switch (eventObject.m_eventId)
        {
            // TO_UNLOCK maps to Role_Unlocked. The background collider and the hand come back, and
            // the unlock button is hidden with its rotation stopped and reset to identity.
            case (int)ZS_EVENTS_ENUM.REFRESHVIEW_STATE_TO_UNLOCK:
                {
                    m_roleLockType = RoleLockType.Role_Unlocked;
                    bgBoxCollider.enabled = true;
                    HAND.SetActive(true);
                    PomptLabel.gameObject.SetActive(false);
                    UnlockButton.gameObject.SetActive(false);
                    UnlockButton.GetComponent<TweenRotation>().enabled = false;
                    UnlockButton.transform.localRotation = Quaternion.identity;
                    gift = eventObject.m_eventObject as Gift_Sheet1;
                    break;
                }
            // Locked role: shows the star cost on the locked background. NeedStar is read from the
            // payload, so a payload that is not a Gift_Sheet1 throws here.
            case (int)ZS_EVENTS_ENUM.REFRESHVIEW_STATE_TO_LOCK:
                {
                    m_roleLockType = RoleLockType.Role_Lock;
                    bgBoxCollider.enabled = false;
                    HAND.SetActive(false);
                    PomptLabel.gameObject.SetActive(false);
                    gift = eventObject.m_eventObject as Gift_Sheet1;
                    CostNum.text = gift.NeedStar.ToString();
                    unlockedBg.SetActive(false);
                    lockedBg.SetActive(true);
                    break;
                }
            // TO_UNLOCKED maps to Role_CanUnlock, the state in which UnLockHandler sends an unlock
            // request. The unlocked background is shown together with the cost.
            case (int)ZS_EVENTS_ENUM.REFRESHVIEW_STATE_TO_UNLOCKED:
                {
                    m_roleLockType = RoleLockType.Role_CanUnlock;
                    bgBoxCollider.enabled = false;
                    HAND.SetActive(false);
                    PomptLabel.gameObject.SetActive(false);
                    gift = eventObject.m_eventObject as Gift_Sheet1;
                    CostNum.text = gift.NeedStar.ToString();
                    unlockedBg.SetActive(true);
                    lockedBg.SetActive(false);
                    break;
                }
            case (int)ZS_EVENTS_ENUM.REFRESHVIEW_STATE_FROM_GIFPACK_SYSTEM:
                {
                    // Hides the next-day button only while the root is active.
                    if (m_gameobject.activeSelf)
                        SwitchLockState(LockState.NULL);
                    break;
                }
            // The payload is the new star total as a boxed int.
            case (int)ZS_EVENTS_ENUM.STAR_CHANGER:
                {
                    int starCount = (int)eventObject.m_eventObject;
                    if (starNum != null)
                        starNum.text = starCount.ToString();
                    break;
                }
            case (int)ZS_EVENTS_ENUM.UPDATE_PROCESS_TO_LOCK:
                {
                    m_isCanOpen = true;
                    MainUISpriteClick(null);
                    break;
                }
            case (int)ZS_EVENTS_ENUM.LANGUAGECHANGE:
                {
                    LanguageType languageType = (LanguageType)eventObject.m_eventObject;
                    OnLanguageChange(languageType);
                    break;
                }
            case (int)ZS_EVENTS_ENUM.AddStarByVideo:
                {
                    if (m_gameobject != null)
                    {
                        StarPlayTween((int)eventObject.m_eventObject);
                    }
                    break;
                }
            case (int)ZS_EVENTS_ENUM.STAR_REWARD_REQUEST:
                {
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Replays the star icon's scale tween from the start and adds starTweenFinished as its finish
    /// callback.
    /// </summary>
    void StarPlayTween(int _starcount)
    {
        starCount = _starcount;
        TweenScale PlayScale = starObj.GetComponent<TweenScale>();
        PlayScale.ResetToBeginning();
        PlayScale.Play();
        PlayScale.AddOnFinished(starTweenFinished);
    }
    void starTweenFinished()
    {
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENTS_ENUM.STAR_CHANGER, starCount));
    }

    void RefreshDiamon(object data)
    {
        DiamondNum.text = GetGameDataModule().GetDiamond().ToString();
    }
    #endregion

    #region 主菜单-----------------------------------------------------------------------
    /// <summary>
    /// Converts a drag sample into scroll motion. The sample is divided by 640, the first sample of
    /// a drag becomes the origin, and each call moves by the change since the previous call,
    /// restricted to the scroll view's local x axis. Leaving the Min/Max range recenters the grid
    /// and ignores the rest of that drag.
    /// </summary>
    void e_OP_Drag_Horizontal(object mObject)
    {
        if (cantDrag() || notDrag)
        {
            return;
        }

        if (scroll_main.transform.localPosition.x < GameDefine.UI_mainScrollPositionX_Min)
        {
            notDrag = true;
            centerOn_View.Recenter();
            return;
        }
        else if (scroll_main.transform.localPosition.x > GameDefine.UI_mainScrollPositionX_Max)
        {
            notDrag = true;
            centerOn_View.Recenter();
            return;
        }
        var mTemp = (Vector3)mObject;
        mTemp /= 640;
        if (mDifference == Vector3.zero)
        {
            mDifference = mTemp;
        }
        Vector3 cma = mTemp - mDifference;
        var mDelta = cma - mLastPos;
        mLastPos = cma;

        if (mDelta.x != 0f || mDelta.y != 0f || mDelta.z != 0f)
        {
            mDelta = scroll_main.transform.InverseTransformDirection(mDelta);
            mDelta.y = 0f;
            mDelta.z = 0f;
            mDelta = scroll_main.transform.TransformDirection(mDelta);
        }

        if (scroll_main.dragEffect == UIScrollView.DragEffect.None)
        {
            mMomentum = Vector3.zero;
        }
        else
        {
            // Momentum moves 67% of the way toward itself plus the scaled delta. For example,
            // momentum 0, a delta of 1 and momentumAmount 35 give 0.67 × 0.35 ≈ 0.23.
            mMomentum = Vector3.Lerp(mMomentum, mMomentum + mDelta * (0.01f * scroll_main.momentumAmount), 0.67f);
        }

        if (!scroll_main.iOSDragEmulation || scroll_main.dragEffect != UIScrollView.DragEffect.MomentumAndSpring)
        {
            scroll_main.MoveAbsolute(mDelta);
        }
        else
        {
            // With iOS drag emulation and MomentumAndSpring, movement is halved and momentum
            // damped while the content is more than one unit outside the panel bounds.
            Vector3 constraint = scroll_main.panel.CalculateConstrainOffset(scroll_main.bounds.min, scroll_main.bounds.max);

            if (constraint.magnitude > 1f)
            {
                scroll_main.MoveAbsolute(mDelta * 0.5f);
                mMomentum *= 0.5f;
            }
            else
            {
                scroll_main.MoveAbsolute(mDelta);
            }
        }
    }

    /// <summary>
    /// Plays the swipe sound, finds the current view in m_enabledViewList and moves one step: left
    /// gives index - 1 and right gives index + 1. Past either end it recenters on the current view.
    /// </summary>
    void CenterOnHorizontal(bool isLeft)
    {
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/caidan_swipe_09", 1);
        for (int i = 0; i < m_enabledViewList.Count; i++)
        {
            if (m_enabledViewList[i] == m_gameobjectDic[viewState.ToString()].transform)
            {
                int index = isLeft ? (i - 1) : (i + 1);
                if (index >= 0 && index < m_enabledViewList.Count)
                {
                    string viewTag = m_enabledViewList[index].name;
                    // Enum.Parse throws ArgumentException if the neighbour's name is not a
                    // ViewState member.
                    var vs = (GameStartViewModule.ViewState)Enum.Parse(typeof(GameStartViewModule.ViewState), viewTag);
                    if (btnFunDic.ContainsKey(vs))
                    {
                        if (!GameDataModule.IsUnlockMainBtn(vs))
                        {
                            // A locked neighbour keeps the current view centred instead.
                            centerOn_View.CenterOn(m_enabledViewList[i], true);
                            return;
                        }
                    }
                    centerOn_View.CenterOn(m_enabledViewList[index], true);
                }
                else
                {
                    centerOn_View.Recenter();
                }
                break;
            }
        }
    }

    /// <summary>
    /// Each drag starts fresh: notDrag is cleared, and the next sample becomes the new origin.
    /// </summary>
    void e_OP_Drag_Start(object mObject)
    {
        notDrag = false;
        if (cantDrag())
        {
            return;
        }
        scroll_main.Press(true);
        mDifference = Vector3.zero;
    }

    void e_OP_Drag_End(object mObject)
    {
        notDrag = false;
        if (cantDrag())
        {
            return;
        }

        if (viewState == ViewState.view_Main)
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Slide_Main);
        else if (viewState == ViewState.view_Role)
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Slide_Role);


        DragDirection mDirection = (DragDirection)mObject;

        // A left drag moves to the next view in the list, a right drag to the previous one, and no
        // direction recenters.
        if (mDirection == DragDirection.Left)
        {
            CenterOnHorizontal(false);
        }
        else if (mDirection == DragDirection.Right)
        {
            CenterOnHorizontal(true);
        }
        else if (mDirection == DragDirection.None)
        {
            centerOn_View.Recenter();
        }
        mDifference = Vector3.zero;
        mLastPos = Vector3.zero;
    }

    bool cantDrag()
    {
        return true;
    }

    #endregion

    #region 主界面菜单相互切换-----------------------------------------------------------------------
    /// <summary>
    /// The payload must be a boxed ViewState; otherwise the cast throws InvalidCastException.
    /// </summary>
    void On_SelectMainSubView(object mObject)
    {
        viewState = (ViewState)mObject;
        centerOn_View.CenterOn(m_gameobjectDic[viewState.ToString()].transform, true);
    }
    #endregion

    #region button click
    void OnClick_Main_C() { ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1); }
    void OnClick_Store_C() { ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1); }
    void OnClick_Role_C() { ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1); }
    void OnClick_Theme_C() { ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1); }
    void OnClick_Options_C() { ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1); }

    void OnClick_Fatigue()
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<WarningViewModule>(LocalConstantTool.WarningViewModule).DoOpenFatigue();
    }

    /// <summary>
    /// Unlike the other tabs, this handler has no toggle-value check, so it runs on both select and
    /// deselect. SwitchSubView announces the view only when the toggle is on.
    /// </summary>
    void OnClick_Main()
    {
        viewState = ViewState.view_Main;
        isFirst = true;
        SwitchSubView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Home);
    }

    /// <summary>
    /// Deselecting plays the off animation and stops; selecting opens the shop view before
    /// switching to it.
    /// </summary>
    void OnClick_Store()
    {
        if (!m_togDic[ViewState.view_Store.ToString()].value)
        {
            mainBtnStateDic[ViewState.view_Store].ar.Play("off");
            return;
        }
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.ShopUI);
        viewState = ViewState.view_Store;
        SwitchSubView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Mall);
    }

    void OnClick_Role()
    {
        if (!m_togDic[ViewState.view_Role.ToString()].value)
        {
            mainBtnStateDic[ViewState.view_Role].ar.Play("off");
            return;
        }
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.Role);
        GameLauncher.instance.rolePanelUI.depth = 5000;
        viewState = ViewState.view_Role;
        SwitchSubView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role);

        // Once the role view is open, its item list is deployed and the current role is selected.
        ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<RoleViewModule>(ViewNames.Role).DeployItemInfo();
        ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<RoleViewModule>(ViewNames.Role).OnSelectRole();
    }

    void OnClick_Theme()
    {
        if (!m_togDic[ViewState.view_Theme.ToString()].value)
        {
            mainBtnStateDic[ViewState.view_Theme].ar.Play("off");
            return;
        }
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.ThemeUI);
        viewState = ViewState.view_Theme;
        SwitchSubView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Theme);
    }

    void OnClick_Options()
    {
        if (!m_togDic[ViewState.view_Options.ToString()].value)
        {
            mainBtnStateDic[ViewState.view_Options].ar.Play("off");
            return;
        }
        viewState = ViewState.view_Options;
        SwitchSubView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Ranking);
    }
    #endregion

    /// <summary>
    /// Setting the toggle value runs that toggle's onChange handler when the value changes, which
    /// opens the matching view through the OnClick_* handler.
    /// </summary>
    void OnCenterView(GameObject mObject)
    {
        viewState = (ViewState)Enum.Parse(typeof(ViewState), mObject.name);

        m_togDic[viewState.ToString()].value = true;
    }

    /// <summary>
    /// Acts only on the toggle keyed by the current view state. It centres that view and, if the
    /// toggle is on, fires OnCenter_ViewState for On_ShowView.
    /// </summary>
    private void SwitchSubView()
    {
        foreach (var item in m_togDic)
        {
            if (item.Key == viewState.ToString())
            {
                if (m_gameobjectDic.ContainsKey(item.Key))
                {
                    centerOn_View.CenterOn(m_gameobjectDic[item.Key].transform, false);
                    if (item.Value.value)
                        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnCenter_ViewState, viewState);
                }
            }
        }
    }

    /// <summary>
    /// Records the shown view in the game data and marks it selected. For every selected tab it
    /// restarts the animator, then plays on for the shown tab, or plays off and clears the flag for
    /// the old one. The store view refreshes the shop menu and clears its red point, and the
    /// options view re-lays the ranking grid.
    /// </summary>
    void On_ShowView(object mObject)
    {
        ViewState vs = (ViewState)mObject;
        GetGameDataModule().curViewState = vs;

        if (mainBtnStateDic.ContainsKey(vs))
        {
            mainBtnStateDic[vs].isSelected = true;
        }
        foreach (var item in mainBtnStateDic)
        {
            if (item.Value.isSelected)
            {
                // Toggling enabled off and on restarts the animator before Play is called.
                item.Value.ar.enabled = false;
                item.Value.ar.enabled = true;

                if (item.Key == vs)
                {
                    item.Value.ar.Play("on");
                }
                else
                {
                    item.Value.isSelected = false;
                    item.Value.ar.Play("off");
                }
            }
        }

        if (vs == ViewState.view_Store)
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<ShopViewModule>(ViewNames.ShopUI).RefreshMenu();
            if (ShopDataModule.isShowRedPoint)
            {
                ShopDataModule.ClickStore();
                // Passing 0 makes On_ShopGiftLimitTImer hide the store red point, since showing it
                // needs a positive time.
                On_ShopGiftLimitTImer(0);
            }
        }
        if (vs == ViewState.view_Options)
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<RankingViewModule>("m_RankingViewModule").SmoothGrid();
        }

        if (vs == ViewState.view_Main && !isFirst)
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<LevelViewModule>(ViewNames.LvlUI).RefreshMenu();
        }
    }
    #endregion

    #region 宝箱

    /// <summary>
    /// Moves the slot's icon texture onto the result screen. Its iTween components are destroyed so
    /// no running tween keeps moving it, and it is reparented at the origin at 800×800 with the
    /// result texture. The slot is then marked as flying for FlyBoxComlumnProcess and
    /// InitBoxCloumnState.
    /// </summary>
    public void SetBoxIconOnResult(int index, Transform parent, Texture tex)
    {
        BoxColumnItem bi = LoadBoxColumnItem(index);

        iTween[] its = bi.iconTex.transform.GetComponents<iTween>();
        for (int i = 0; i < its.Length; i++)
        {
            UnityEngine.Object.Destroy(its[i]);
        }

        bi.iconTex.transform.SetParent(parent);
        bi.iconTex.transform.localPosition = Vector3.zero;
        bi.iconTex.transform.localScale = Vector3.one;
        bi.iconTex.mainTexture = tex;
        bi.iconTex.width = 800;
        bi.iconTex.height = 800;

        curFlyBoxColumn = bi;
        isFlyBox = true;
    }

    BoxColumnItem LoadBoxColumnItem(int index)
    {
        return boxColumnItems[index];
    }

    BoxColumnItem curFlyBoxColumn;

    /// <summary>
    /// Runs FlyBoxComlumnProcess under the Box coroutine type rather than GAMESTARTVIEWMODULE, the
    /// type that ViewClose removes.
    /// </summary>
    public void FlyBoxToComlumn()
    {
        ZS_CorController.CoroutineInit(ZS_CoroutineType.Box, FlyBoxComlumnProcess());
    }

    bool isFlyBox;

    /// <summary>
    /// flyBoxTime is the flight duration in FlyBoxComlumnProcess and is also passed to the birth
    /// animation in InitBoxCloumnState.
    /// </summary>
    private bool isOpenFly = true;
    private float flyBoxTime = 0.75f;

    /// <summary>
    /// Waits a frame, then acts only if a slot is flying. The first time, it unlocks the box column
    /// and tweens the panel in. It moves the icon back under the slot's icon object, shrinks it to
    /// 400×400 over 0.5 s and moves it to local (45, 135, 0). After 0.4 s it plays a landing sound
    /// for box ids 1 to 3.
    /// </summary>
    IEnumerator FlyBoxComlumnProcess()
    {
        yield return null;
        if (curFlyBoxColumn != null && isFlyBox)
        {
            if (!GameDataModule.IsUnlockBoxColumn())
            {
                GameDataModule.UnlockBoxColumn();
                TweenElement te = null;
                // Placing the panel at the tween's from position first makes the tween start there
                // instead of wherever the panel was.
                Panel_Box.transform.localPosition = Panel_Box.GetComponent<TweenPosition>().from;
                Panel_Box.gameObject.SetActive(true);
                te = ViewTools.PlayTweenElement(te, Panel_Box.transform);
            }

            curFlyBoxColumn.iconTex.transform.SetParent(curFlyBoxColumn.icon.transform);


            if (isOpenFly)
            {
                ViewTools.ChangeWidget(curFlyBoxColumn.iconTex, new Vector2(curFlyBoxColumn.iconTex.width, curFlyBoxColumn.iconTex.height), new Vector2(400, 400), false, 0.5f);
                iTween.MoveTo(curFlyBoxColumn.iconTex.gameObject, iTween.Hash("position", new Vector3(45, 135, 0), "islocal", true, "time", flyBoxTime, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.4f);

                if (curFlyBoxColumn.boxID == 1)
                {
                    ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/golden_chest_land_01_sound", 1f);
                }
                else if (curFlyBoxColumn.boxID == 2)
                {
                    ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/iron_chest_land_01_sound", 1f);
                }
                else if (curFlyBoxColumn.boxID == 3)
                {
                    ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/wooden_chest_land_01_sound", 1f);
                }
            }
            else
            {
                curFlyBoxColumn.iconTex.width = 400;
                curFlyBoxColumn.iconTex.height = 400;
                curFlyBoxColumn.iconTex.transform.localPosition = new Vector3(45, 135, 0);
            }
        }
    }

    void RefreshBoxColumn()
    {
        InitBoxCloumnState();
    }

    /// <summary>
    /// Shows or hides the detail panel and its arrow group together, and mirrors the state into
    /// BoxDM.IsOpenedBoxDetial.
    /// </summary>
    void SetBoxColumnDetailState(bool state)
    {
        boxColumnDetail.gameObject.SetActive(state);
        boxColumnDetail.arrows[0].transform.parent.gameObject.SetActive(state);
        GetGameDataModule().BoxDM.IsOpenedBoxDetial = state;
    }

    /// <summary>
    /// Tapping the slot whose detail is open closes it. Any other tap selects the slot, then opens
    /// an unlocked box directly, or shows the detail for a locked or unlocking one. For an empty
    /// slot it only records the analytics event.
    /// </summary>
    void OnClickBoxColumn(GameObject obj)
    {
        BoxColumnItem bi = boxColumnItems.FirstOrDefault(it => it.btn.gameObject == obj);
        int index = boxColumnItems.ToList().IndexOf(bi);

        if (boxColumnDetail.gameObject.activeSelf && index == curBoxColumeIndex)
        {
            SetBoxColumnDetailState(false);
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Box);
        }
        else
        {
            curBoxColumeIndex = index;
            if (!boxDIs[curBoxColumeIndex].isExist)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_EmptyBox);
            }
            else
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Box);

                if (boxDIs[curBoxColumeIndex].unlockState == BoxDataInfo.BoxStateType.UnLocked)
                {
                    ShowOpenBox_OnClickOpen();
                }
                else
                {
                    RefreshDetail();
                }
            }
        }
    }

    /// <summary>
    /// The box id is stored in showBoxID before OpenBoxColumnData is called for the slot; then the
    /// open-box view is shown and all slots are rebuilt.
    /// </summary>
    void ShowOpenBox_OnClickOpen()
    {
        BoxDM.showBoxID = boxDIs[curBoxColumeIndex].boxID;
        BoxDM.OpenBoxColumnData(curBoxColumeIndex);
        isOpenBox = true;

        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.OPENBOX_VIEW);

        RefreshBoxColumn();
    }

    /// <summary>
    /// Fills the detail panel for the selected slot. It places the arrow and the panel for that
    /// slot, takes the name, icon and reward rows from the row for the box id and role level, and
    /// sets both cost labels to the full open cost before the state-specific part below.
    /// </summary>
    void RefreshDetail()
    {
        BoxColumnItem bi = boxColumnItems[curBoxColumeIndex];
        boxColumnDetail.arrows[0].transform.parent.gameObject.SetActive(true);
        for (int i = 0; i < boxColumnDetail.arrows.Length; i++)
        {
            boxColumnDetail.arrows[i].SetActive(i == curBoxColumeIndex);
        }

        boxColumnDetail.transform.position = box_Pos_Arr[curBoxColumeIndex].position;

        Box_Sheet1 _da = BoxDM.GetBoxElementByBoxID(bi.boxID, GetGameDataModule().roleLvl);

        boxColumnDetail.boxIcon.spriteName = _da.icon;
        boxColumnDetail.titleLabel.text = LanguageManager.GetInfoByID(_da.nameIndex);

        boxColumnDetail.boxCommonItems[0].nameLabel.text = ViewTools.GetAwardTypeName(AwardType.Star);
        boxColumnDetail.boxCommonItems[0].numLabel.text = _da.starMin + "+";
        boxColumnDetail.boxCommonItems[1].nameLabel.text = ViewTools.GetAwardTypeName(AwardType.Rolepiece);
        boxColumnDetail.boxCommonItems[1].numLabel.text = _da.totalNum + "";

        BoxFixedRewardInfo[] bris = BoxDM.GetBoxFixedRewarInfo(_da);
        if (bris != null && bris.Length > 0)
        {
            boxColumnDetail.SetCommonItem(bris, bi.boxID);
            boxColumnDetail.point.SetActive(true);
        }
        else
        {
            boxColumnDetail.point.SetActive(false);
        }

        boxColumnDetail.costNum_self.text = _da.openCost.ToString();
        boxColumnDetail.costNum_other.text = _da.openCost.ToString();

        if (boxDIs[curBoxColumeIndex].unlockState == BoxDataInfo.BoxStateType.Unlocking)
        {
            SetBoxColumnDetailState(true, false, false);
            // The cost is prorated by the time left and rounded up: openCost 60, time 3 and
            // leftTime 5400 give 60 × 5400 / 10800 = 30.
            int costNum = Mathf.CeilToInt(_da.openCost * (boxDIs[curBoxColumeIndex].leftTime / (_da.time * 3600f)));
            boxColumnDetail.costNum_self.text = costNum.ToString();
            // OnBoxRefreshTime updates the slot timer, but it updates the detail labels only if
            // the panel is already active. Otherwise these raw seconds stay until the next timer
            // tick.
            boxColumnDetail.timeNumLeft_self.text = boxDIs[curBoxColumeIndex].leftTime.ToString();
            OnBoxRefreshTime(boxDIs[curBoxColumeIndex].leftTime);
        }
        else if (boxDIs[curBoxColumeIndex].unlockState == BoxDataInfo.BoxStateType.Lock)
        {
            // A locked box offers the start-unlock panel when no other slot is unlocking, and
            // otherwise the panel that only allows paying now.
            int index = GetGameDataModule().BoxDM.GetUnlockingBoxColumnIndex();
            if (index == -1)
            {
                SetBoxColumnDetailState(false, true, false);
            }
            else
            {
                SetBoxColumnDetailState(false, false, true);
            }
            boxColumnDetail.timeNum_will.text = _da.time + " " + LanguageManager.GetInfoByID(1006);
        }


        if (box_renderTexDic.ContainsKey(curBoxColumeIndex) && box_renderTexDic[curBoxColumeIndex] != null)
        {
            boxColumnDetail.icon_tex.mainTexture = box_renderTexDic[curBoxColumeIndex].RenderTex;
        }

        SetBoxColumnDetailState(true);
    }

    void SetBoxColumnDetailState(bool unlocking_self, bool unlock_will, bool unlocking_other)
    {
        boxColumnDetail.unlocking_self.gameObject.SetActive(unlocking_self);
        boxColumnDetail.unlock_will.gameObject.SetActive(unlock_will);
        boxColumnDetail.unlocking_ohter.gameObject.SetActive(unlocking_other);
    }

    void OnClickCloseBoxColumnDetail(GameObject obj)
    {
        SetBoxColumnDetailState(false);
    }

    void OnClickSprite_BoxDetailBGBtn(GameObject obj)
    {
        SetBoxColumnDetailState(false);
    }

    /// <summary>
    /// Starts unlocking the selected box. Its state becomes Unlocking with leftTime = time × 3600,
    /// so a time of 3 gives 10800. The slots and detail are then redrawn and box_startTimer is
    /// fired.
    /// </summary>
    void OnClickUnlockBox(GameObject obj)
    {
        if (!boxDIs[curBoxColumeIndex].isExist)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_UnlockBox);
        }
        else
        {
            Box_Sheet1 _da = BoxDM.GetBoxElementByBoxID(boxDIs[curBoxColumeIndex].boxID, GetGameDataModule().roleLvl);
            boxDIs[curBoxColumeIndex].unlockState = BoxDataInfo.BoxStateType.Unlocking;
            boxDIs[curBoxColumeIndex].leftTime = (int)(_da.time * 3600f);
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/unlock_box", 1);

            RefreshBoxColumn();
            RefreshDetail();
            EventDispatcher.Instance.InvokeTrigger(EventNameList.box_startTimer, string.Empty);
        }
    }

    /// <summary>
    /// Pays diamonds to open the box at once. An unlocking box costs the amount prorated from its
    /// remaining time, and any other box costs the full openCost. With enough diamonds the cost is
    /// deducted, the slot is marked unlocked and the box opened; otherwise a prompt is shown.
    /// </summary>
    void OnClickUnlockBoxRightNow(GameObject obj)
    {
        int bID = boxColumnItems[curBoxColumeIndex].boxID;
        Box_Sheet1 _da = ZS_Entity<LocalModelManager>.GetEntity().GetBox_Sheet1ModelInstance().GetElementById(bID);
        int curDia = GetGameDataModule().GetDiamond();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_DiamondOpenBox);
        BoxDataInfo bi = GetGameDataModule().BoxDM.GetBoxDataInfo(curBoxColumeIndex);

        int costNum = bi.unlockState == BoxDataInfo.BoxStateType.Unlocking ? Mathf.CeilToInt(_da.openCost * (bi.leftTime / (_da.time * 3600f))) : _da.openCost;
        if (costNum <= curDia)
        {
            GetGameDataModule().ChangeDiamond(-costNum);
            GetGameDataModule().BoxDM.UnlockedBoxColumn(curBoxColumeIndex);

            UmengUtils.m_builder.SendMessageByID(GAEventType.Diamond_OpenBox, bID + "");

            ShowOpenBox_OnClickOpen();
        }
        else
        {
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1040));
        }
    }

    void OnClickViewVideoHurryUpUnlockBox(GameObject obj)
    {
        Show_Box_Video();
    }

    /// <summary>
    /// Analytics is sent before the connection check. isViewBoxVideo is set just before the ad is
    /// shown, so its reward goes to OnViewVideo_Box; without a ready ad, a prompt is shown.
    /// </summary>
    void Show_Box_Video()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_BoxTime, boxColumnItems[curBoxColumeIndex].boxID + "");
        if (ViewTools.ShowConnectTips())
            return;
        bool isShow = IronSourceEvents.Instance.isReadyVideoAd();
        if (isShow)
        {
            isViewBoxVideo = true;
            IronSourceEvents.Instance.showVideoAD();
        }
        else
        {
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1002));
        }
    }

    void OnBoxRefreshTime(object mValue)
    {
        RefreshTime(mValue);
    }

    /// <summary>
    /// Timer tick in seconds. With judge on, a value of 0 or less rebuilds all slots and stops.
    /// Otherwise the unlocking slot's label gets the hh:mm:ss form, so 3725 gives 01:02:05. If the
    /// detail for that slot is open, its time and prorated cost are refreshed too.
    /// </summary>
    void RefreshTime(object mValue, bool judge = true)
    {
        int ss = (int)mValue;
        if (ss <= 0 && judge)
        {
            RefreshBoxColumn();
            return;
        }

        TimeSpan ts = new TimeSpan(0, 0, ss);
        int cmIndex = GetGameDataModule().BoxDM.GetUnlockingBoxColumnIndex();
        if (cmIndex < 0)
            return;

        BoxDataInfo bi = GetGameDataModule().BoxDM.GetBoxDataInfo(cmIndex);
        if (bi == null)
            return;
        boxColumnItems[cmIndex].CDLabel.text = ts.ToString();
        if (boxColumnDetail.gameObject.activeSelf && curBoxColumeIndex == GetGameDataModule().BoxDM.GetUnlockingBoxColumnIndex())
        {
            boxColumnDetail.timeNumLeft_self.text = ts.ToString();
            Box_Sheet1 _da = BoxDM.GetBoxElementByBoxID(bi.boxID, GetGameDataModule().roleLvl);
            // The cost uses the slot's stored leftTime, not the seconds passed in.
            int costNum = Mathf.CeilToInt(_da.openCost * (bi.leftTime / (_da.time * 3600f)));
            boxColumnDetail.costNum_self.text = costNum.ToString();
        }
    }

    void OnBoxEndTimer(object mValue)
    {
        RefreshBoxColumn();
    }

    /// <summary>
    /// When a box window closes, the open-box view is shown again if the selected slot still holds
    /// an unlocked box.
    /// </summary>
    void OnCloseBoxWindow(object obj)
    {
        if (boxDIs[curBoxColumeIndex].isExist && boxDIs[curBoxColumeIndex].unlockState == BoxDataInfo.BoxStateType.UnLocked)
        {
            ShowOpenBox_OnClickOpen();
        }
    }
    #endregion

    #region TurntableDataModule
    /// <summary>
    /// Returns the turntable button, shown with its remaining count, for a fly-in effect.
    /// StartFlyTurntableObj finishes the effect by reparenting the button under the main sprite and
    /// playing its tween.
    /// </summary>
    public GameObject GetTurntableObj()
    {
        group_Main_Turntable_Remain.text = string.Format("{0}/{1}", 20 - TurnDM.TurnTimes, 20);
        group_Main_Turntable.SetActive(true);
        return group_Main_Turntable;
    }

    public void StartFlyTurntableObj()
    {
        group_Main_Turntable.transform.SetParent(MainUISprite.transform);
        TweenElement te = null;
        te = ViewTools.PlayTweenElement(te, group_Main_Turntable.transform);
    }

    void OnTurntable_Miss_Left_Time(object obj)
    {
        // Drops the first three characters of the hh:mm:ss form, so 125 seconds shows as 02:05;
        // the button hides at 0.
        group_Main_Turntable_Time_Countdown.text = new TimeSpan(0, 0, TurnDM.left_turn_main_btn).ToString().Remove(0, 3);
        if (TurnDM.left_turn_main_btn == 0)
            group_Main_Turntable.SetActive(false);
    }

    void OnTurntable_Get_One(object obj)
    {
        group_Main_Turntable_Remain.text = string.Format("{0}/{1}", 20 - TurnDM.TurnTimes, 20);
    }

    /// <summary>
    /// The button stays only while time is left and GetMainEnterLeftShowTurntable is non-zero, and
    /// the turntable view opens in either case.
    /// </summary>
    void OnClickTurntable(object obj)
    {
        group_Main_Turntable.SetActive(TurnDM.left_turn_main_btn != 0 && TurnDM.GetMainEnterLeftShowTurntable() != 0);
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(LocalConstantTool.m_TurntableViewModule);
    }

    void OnClickgroup_Main_Sale(object obj) { ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.SaleViewModule); }
    /// <summary>
    /// Sale countdown in seconds; the button hides at 0 or when HomePageDM no longer allows it.
    /// </summary>
    void On_HomepageGiftLimitTImer(object obj)
    {
        int ss = (int)obj;
        group_Main_Sale_Time_Countdown.text = new TimeSpan(0, 0, ss).ToString();
        group_Main_Sale.SetActive(ss != 0 && HomePageDM.IsCanShowBtn());
    }
    /// <summary>
    /// The store red point needs the shop flag, a positive time left and the store not yet clicked.
    /// </summary>
    void On_ShopGiftLimitTImer(object obj)
    {
        int ss = (int)obj;
        btnFunDic[ViewState.view_Store].redPoint.SetActive(ShopDataModule.isShowRedPoint && ss > 0 && !ShopDataModule.IsClickStore());
    }

    /// <summary>
    /// Ladder fly-in pair. GetMain_Ladder shows the group and hides other_ladder.
    /// StartFlyMain_Ladder reparents the group under the main sprite, tweens it, enables its
    /// collider and shows other_ladder again.
    /// </summary>
    public GameObject GetMain_Ladder()
    {
        group_Main_Ladder.SetActive(true);
        other_ladder.SetActive(false);
        return group_Main_Ladder;
    }

    public void StartFlyMain_Ladder()
    {
        group_Main_Ladder.transform.SetParent(MainUISprite.transform);
        TweenElement te = null;
        te = ViewTools.PlayTweenElement(te, group_Main_Ladder.transform);
        group_Main_Ladder.GetComponent<BoxCollider>().enabled = true;
        other_ladder.SetActive(true);
    }

    //新手引导
    public GameObject GetFlyMainBtnObj(ViewState vs)
    {
        // Shows the tab's fly object. view_Main has no entry in btnFunDic, so passing it throws
        // KeyNotFoundException.
        btnFunDic[vs].flyObj.SetActive(true);
        return btnFunDic[vs].flyObj;
    }

    public void StartFlyMainBtnObj(ViewState vs)
    {
        // Starts the fly object at local (0, 500, 0) under Group_Btn before OnFlyMainBtnEnd tweens
        // it.
        btnFunDic[vs].flyObj.transform.SetParent(Group_Btn.transform);
        btnFunDic[vs].flyObj.transform.localPosition = new Vector3(0, 500, 0);
        ZS_CorController.CoroutineInit(ZS_CoroutineType.Box_Flying, OnFlyMainBtnEnd(vs));
    }

    /// <summary>
    /// Plays the fly tween and, if no tab was unlocked yet, slides FunBtns in from its tween start.
    /// After 0.7 s the tab is unlocked; a frame later the tab locks and scroll limits are
    /// refreshed, and a frame after that the fly object is hidden. The unlocked check runs before
    /// UnlockMainBtn, so the slide plays only for the first unlock.
    /// </summary>
    IEnumerator OnFlyMainBtnEnd(ViewState vs)
    {
        btnFunDic[vs].te = ViewTools.PlayTweenElement(btnFunDic[vs].te, btnFunDic[vs].flyObj.transform);

        if (!GameDataModule.IsUnlockMainBtn_One())
        {
            TweenPosition tp = FunBtns.GetComponent<TweenPosition>();
            FunBtns.transform.localPosition = tp.from;
            FunBtns.gameObject.SetActive(true);
            tp.ResetToBeginning();
            tp.Play(true);
        }
        yield return new WaitForSeconds(.7f);
        GameDataModule.UnlockMainBtn(vs);
        yield return null;
        RefreshBtnFuns();
        yield return null;
        btnFunDic[vs].flyObj.SetActive(false);
    }
    #endregion

    #region 按钮方法
    /// <summary>
    /// Starts an endless run from the main screen. It is ignored during level matches, within the
    /// first second after opening, or while the box detail is open. A pending theme trial is reset
    /// to 0 and saved and the run goes on; otherwise the current theme must be playable. Theme
    /// analytics are skipped on respawn.
    /// </summary>
    void MainUISpriteClick(object obj)
    {
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
        {
            return;
        }
        if (!m_isCanOpen)
            return;

        if (boxColumnDetail.gameObject.activeSelf)
            return;

        if (GetGameDataModule().ThemeDM.GetCurThemeData().tryTimes != 0)
        {
            GetGameDataModule().ThemeDM.GetCurThemeData().tryTimes = 0;
            GetGameDataModule().ThemeDM.SaveCurThemeData();
        }
        else if (!GetGameDataModule().ThemeDM.IsCanCurPlayTheme())
            return;

        // The view is closed and input listening stopped before delay starts; LadderStartStep
        // turns listening back on.
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
        ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetOpController.m_opListen.IsListen = false;
        ZS_CorController.CoroutineInit(ZS_CoroutineType.GAMESTARTVIEWMODULE, delay());


        if (!GetGameDataModule().isRespawn)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_gamestart, ((int)GetGameDataModule().ThemeDM.curThemeType).ToString());
            switch (GetGameDataModule().ThemeDM.curThemeType)
            {
                case ThemeType.Point: UmengUtils.m_builder.SendMessageByID(GAEventType.theme_start_point); break;
                case ThemeType.Point1: UmengUtils.m_builder.SendMessageByID(GAEventType.theme_start_point1); break;
                default: break;
            }
        }

        if (!FPS.isCompleted)
        {
            FPS.CreateFPS();
        }
    }

    /// <summary>
    /// Same start sequence as MainUISpriteClick, without its gates.
    /// </summary>
    void InfiniteStartGame()
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
        ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetOpController.m_opListen.IsListen = false;
        ZS_CorController.CoroutineInit(ZS_CoroutineType.GAMESTARTVIEWMODULE, delay());

        if (!GetGameDataModule().isRespawn)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_gamestart, ((int)GetGameDataModule().ThemeDM.curThemeType).ToString());
            switch (GetGameDataModule().ThemeDM.curThemeType)
            {
                case ThemeType.Point: UmengUtils.m_builder.SendMessageByID(GAEventType.theme_start_point); break;
                case ThemeType.Point1: UmengUtils.m_builder.SendMessageByID(GAEventType.theme_start_point1); break;
                default: break;
            }
        }

        if (!FPS.isCompleted)
        {
            FPS.CreateFPS();
        }
    }

    /// <summary>
    /// Opens a fixed store page in the device browser through Application.OpenURL.
    /// </summary>
    void RATESpriteClick(GameObject gameobject)
    {
        string url = "https://play.google.com/store/apps/details?id=com.example.runnergame";
        Application.OpenURL(url);
    }
    void OpitionSpriteClick(GameObject gameobject)
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.SETTING);
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Option);
    }
    /// <summary>
    /// Shows the video ad when one is ready, and blocks further taps until CheckViewVideo clears
    /// alreadyViewVideo.
    /// </summary>
    void VideoSpriteClick()
    {
        if (alreadyViewVideo)
            return;

        bool isShow = IronSourceEvents.Instance.isReadyVideoAd();
        if (isShow)
        {
            alreadyViewVideo = true;
            IronSourceEvents.Instance.showVideoAD();
        }
    }

    /// <summary>
    /// Both next-day handlers open the same role-lock view; SwitchLockState picks which one is
    /// attached.
    /// </summary>
    void OnClickNextDayButtonForLock(GameObject gameobject)
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.ROLELOCK);
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1);
    }

    void OnClickNextDayButtonForUnLock(GameObject gameobject)
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.ROLELOCK);
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1);
    }

    /// <summary>
    /// Sends -1 or +1 as the chapter offset; On_ChangeChapterComplete later refreshes the arrows
    /// and markers through On_ChangeChapter_ing.
    /// </summary>
    void OnClickChapterLeftBtn(object obj)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ChangeChapter, -1);
    }
    void OnClickChapterRightBtn(object obj)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ChangeChapter, 1);
    }
    void RefreshFatigueCoolDown(object mObject)
    {
        int timeLeft = (int)mObject;

        // Only arguments 1 and 2 are used, giving minutes and seconds within the hour: 3725 shows
        // as 02:05.
        var str = string.Format("{1:d2}:{2:d2}", (timeLeft / (60 * 60)), (timeLeft % (60 * 60)) / 60, timeLeft % 60);

        // The label is blank once fatigue is at the maximum.
        lbl_FatigueTime.text = ModuleManager.GetGameDataModule().FatiguePoint >= GameDefine.MaxFatiguePoint ? string.Empty : str;
    }

    private void OnRefresh_fatiguePoint(object mData)
    {
        var fativeNum = (int)mData;
        // The count gets a different colour tag at 0 or below, and the slash and maximum use the
        // first tag. For example, 3 gives [ffffff]3[ffffff]/max.
        var color = fativeNum > 0 ? "[ffffff]" : "[ff0000]";
        lblFatiguePoint.text = string.Format("{0}{1}[ffffff]/{2}", color, fativeNum, GameDefine.MaxFatiguePoint);
    }

    void OnClickInfiniteStart()
    {
        InfiniteStartGame();
    }

    #endregion

    public void SetActiveLogo(bool active)
    {
        if (m_logo != null)
        {
            m_logo.SetActive(active);
        }
    }

    #region 限时商店解锁
    /// <summary>
    /// LOCK shows the button with its rotation stopped and reset, writes the countdown and starts
    /// the Wait loop. UNLOCK plays the rotation, moves NextDayGiftState from 0 to 1 once with an
    /// analytics event, and shows the unlocked text. NULL hides the button. Both visible states
    /// open the role-lock view on tap.
    /// </summary>
    void SwitchLockState(LockState lockState)
    {
        TweenRotation unlockButtonRotaion = m_nextDayButton.m_button.GetComponent<TweenRotation>();
        switch (lockState)
        {
            case LockState.LOCK:
                m_nextDayButton.m_button.SetActive(true);
                m_nextDayButton.m_lockSprite.SetActive(false);
                unlockButtonRotaion.ResetToBeginning();
                unlockButtonRotaion.transform.localRotation = Quaternion.identity;
                unlockButtonRotaion.enabled = false;

                RestText();

                UIEventListener.Get(m_nextDayButton.m_button).onClick = OnClickNextDayButtonForLock;
                ZS_CorController.CoroutineInit(ZS_CoroutineType.GAMESTARTVIEWMODULE, Wait());
                break;
            case LockState.UNLOCK:
                m_nextDayButton.m_button.SetActive(true);
                m_nextDayButton.m_lockSprite.SetActive(false);
                unlockButtonRotaion.ResetToBeginning();
                unlockButtonRotaion.PlayForward();

                if (GetGameDataModule().NextDayGiftState == 0)
                {
                    GetGameDataModule().NextDayGiftState = 1;
                    UmengUtils.m_builder.SendMessageByID(GAEventType.NextDay_Gift_CanGet);
                }
                SetNextButtonLabel();
                UIEventListener.Get(m_nextDayButton.m_button).onClick = OnClickNextDayButtonForUnLock;
                break;
            case LockState.NULL:
                m_nextDayButton.m_button.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Updates the countdown every half second. At zero or below it switches to UNLOCK; otherwise
    /// it registers itself again. ViewClose stops the loop through RemoveCoroutine.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
        TimeSpan timespan = RestText();
        if (timespan <= TimeSpan.Zero)
        {
            timespan = TimeSpan.Zero;
            SwitchLockState(LockState.UNLOCK);
        }
        else
        {
            ZS_CorController.CoroutineInit(ZS_CoroutineType.GAMESTARTVIEWMODULE, Wait());
        }
    }

    /// <summary>
    /// Writes hh:mm:ss from the Hours, Minutes and Seconds parts only, so whole days are dropped: 1
    /// day, 2 hours and 5 minutes reads 02:05:00.
    /// </summary>
    System.TimeSpan RestText()
    {
        TimeSpan timespan = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).GetNextDayTimeSpan();
        m_nextDayButton.m_text.GetComponent<UILabel>().text = timespan.Hours.ToString("00") + ":" + timespan.Minutes.ToString("00") + ":" + timespan.Seconds.ToString("00");
        return timespan;
    }

    void SetNextButtonLabel()
    {
        if (m_nextDayButton != null)
        {
            m_nextDayButton.m_text.GetComponent<UILabel>().text = LanguageManager.GetInfoByID(1);
        }
    }

    void SetUnlockLebal()
    {
        if (m_unlockLebal != null)
        {
            m_unlockLebal.text = LanguageManager.GetInfoByID(2);
        }
    }

    void SetHANDLabel()
    {
        if (m_HANDLabel != null)
        {
            m_HANDLabel.text = LanguageManager.GetInfoByID(17);
        }
    }

    /// <summary>
    /// Reapplies the localized labels. The box slots are rebuilt only after their first
    /// initialization, and the chapter title is refreshed last.
    /// </summary>
    public void OnLanguageChange(LanguageType languageType)
    {
        SetNextButtonLabel();
        SetUnlockLebal();
        SetHANDLabel();
        if (isInitBoxComlun)
        {
            InitBoxCloumnState();
        }
        RefreshChapter_Desc();
    }
	#endregion
}
