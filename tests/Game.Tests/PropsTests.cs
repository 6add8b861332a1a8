using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Props before and during a run (J6, J8) and the endless start with its ladder tutorial (J10, J36), in the
// started game: the loadout opened as a level button opens it, the HUD's prop slots clicked, endless entered
// as the report's Home button leaves it (Infinite, map loaded) and then the home's Btn_InfiniteStart.
[Collection("Game")]
public class PropsTests
{
    readonly StartedGame game;

    public PropsTests(StartedGame game)
    {
        this.game = game;
    }

    static ZS_ViewSystemController Views { get { return ZS_Entity<ZS_ViewSystemController>.GetEntity(); } }

    static GameObject Child(GameObject root, string path)
    {
        return root.GetComponentsInChildren<Transform>(true).First(t => (t.parent != null ? t.parent.name + "/" : "") + t.name == path || t.name == path).gameObject;
    }

    static void Click(GameObject root, string path)
    {
        UICamera.DispatchClick(Child(root, path));
        EngineLoop.Frame();
    }

    // Props unlock by cleared level (GameDefine.KVP_Props, up to level 6).
    static void UnlockProps()
    {
        for (int id = 1; id <= 6; id++) ModuleManager.GetLevelDataModule().SaveLevelID(id);
    }

    static void StartLevel()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, "1|1");
        for (int i = 0; i < 600 && !(PlayerController.instance != null && ZSController.CanResponseScreenTouch); i++) EngineLoop.Frame();
        EngineLoop.Frames(10);
    }

    static PropsDataModule StartLevelOwningOne(PropsDataModule.PropType type)
    {
        UnlockProps();
        StartLevel();
        PropsDataModule props = PropsDataModule.GetInstance;
        props.SetPropCount(type, 1 - props.GetPropCount(type));
        return props;
    }

    [Fact]
    public void TheLoadoutBuysWithStarsRefundsOnDeselectOrCloseAndStartsWithTheShield()
    {
        UnlockProps();
        if (Views.IsOpened(ViewNames.PLAY_VIEW)) Views.CloseView(ViewNames.PLAY_VIEW);
        int stars = LocalDatabase.StarCount;
        LocalDatabase.StarCount = 500;
        PropsDataModule props = PropsDataModule.GetInstance;
        props.SetPropCount(PropsDataModule.PropType.Shield, -props.GetPropCount(PropsDataModule.PropType.Shield));
        bool? go = null;
        CustomspassViewModule.Show(r => go = r, 7);
        GameObject loadout = Views.GetViewModule<CustomspassViewModule>(ViewNames.CustomspassUI).ViewRootObj;

        Click(loadout, "GroupItem1/Sprite_Icon");
        int afterCannon = LocalDatabase.StarCount;
        Click(loadout, "GroupItem1/Sprite_Icon");
        int afterDeselect = LocalDatabase.StarCount;
        Click(loadout, "GroupItem3/Sprite_Icon");
        Click(loadout, "btn_Close");
        int afterClose = LocalDatabase.StarCount;
        bool? closed = go;

        CustomspassViewModule.Show(r => go = r, 7);
        Click(loadout, "GroupItem3/Sprite_Icon");
        Click(loadout, "btn_BuyB");
        int afterBuy = LocalDatabase.StarCount;
        StartLevel();
        bool shielded = BuffController.instance.HaveBuff(BuffType.shield) && ModuleManager.GetGameDataModule().IsEquipShield;
        int left = props.GetPropCount(PropsDataModule.PropType.Shield);
        bool survived = false;
        EventDispatcher.EventHandler crash = o => survived = PlayerController.instance.m_playerType != PlayerType.DEATH;
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_ShieldCrash, crash);
        UnityEngine.Object.FindObjectsOfType<ObstacleWall>().First().OnCollisionRegister(null); // the player hits a wall
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_ShieldCrash, crash);
        LocalDatabase.StarCount = stars;

        Assert.Equal(350, afterCannon);
        Assert.Equal(500, afterDeselect);
        Assert.Equal(500, afterClose);
        Assert.False(closed);
        Assert.Equal(490, afterBuy);
        Assert.True(go);
        Assert.True(shielded);
        Assert.Equal(0, left);
        Assert.True(survived);
        Assert.NotEqual(PlayerType.DEATH, PlayerController.instance.m_playerType);
    }

    [Fact]
    public void TheLoadoutTitleNamesTheLevelOpenedEachTime()
    {
        if (Views.IsOpened(ViewNames.PLAY_VIEW)) Views.CloseView(ViewNames.PLAY_VIEW);
        CustomspassViewModule.Show(r => { }, 1);
        GameObject loadout = Views.GetViewModule<CustomspassViewModule>(ViewNames.CustomspassUI).ViewRootObj;
        string first = game.Label(loadout, "Container_LimitGift_Text");
        Click(loadout, "btn_Close");
        CustomspassViewModule.Show(r => { }, 2);
        string second = game.Label(loadout, "Container_LimitGift_Text");
        Click(loadout, "btn_Close");

        Assert.Equal("Level 1", first);
        Assert.Equal("Level 2", second);
    }

    [Fact]
    public void APropSlotUsesAnOwnedPropAndWithoutStarsItsVideoGivesIt()
    {
        PropsDataModule props = StartLevelOwningOne(PropsDataModule.PropType.SlowTime);
        GameObject hud = Views.GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).ViewRootObj;
        Click(hud, "PropItem3");
        int afterUse = props.GetPropCount(PropsDataModule.PropType.SlowTime);
        bool slow = BuffController.instance.HaveBuff(BuffType.SlowTime);

        int stars = LocalDatabase.StarCount;
        LocalDatabase.StarCount = 0;
        Click(hud, "PropItem1");
        bool videoOffered = Views.IsOpened(ViewNames.CustomspassUI_Video);
        GameObject video = Views.GetViewModule<CustomspassVideoViewModule>(ViewNames.CustomspassUI_Video).UIRoot;
        var ads = typeof(TorvadorAdManager).GetField("ms_Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        object ready = ads.GetValue(null);
        ads.SetValue(null, null); // no video ready: the tap shows nothing, and the next one still can
        Click(video, "btn_BuyB");
        ads.SetValue(null, ready);
        Click(video, "btn_BuyB");
        EngineLoop.Frames(5);
        int given = props.GetPropCount(PropsDataModule.PropType.JumpCannon1);
        Click(video, "btn_Full");
        int afterTake = props.GetPropCount(PropsDataModule.PropType.JumpCannon1);
        LocalDatabase.StarCount = stars;

        Assert.Equal(0, afterUse);
        Assert.True(slow);
        Assert.True(videoOffered);
        Assert.Equal(2, given);
        Assert.Equal(1, afterTake); // the video's prop is used at once
        Assert.False(Views.IsOpened(ViewNames.CustomspassUI_Video));
    }

    // The jump carries the player at z = -2 and lands only through the next cannon's trigger.
    [Fact]
    public void TheJumpPropLandsThePlayerInTheNextCannonReadyForTaps()
    {
        StartLevelOwningOne(PropsDataModule.PropType.JumpCannon1);
        ZSBoomAbstract next = PlayerController.instance.CurrentCannonBase.GetNextCannon();
        Click(Views.GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).ViewRootObj, "PropItem1");
        for (int i = 0; i < 300 && StartedGame.Loaded() != next; i++) EngineLoop.Frame();

        Assert.Same(next, StartedGame.Loaded());
        Assert.False(PlayerController.instance.isJumping);
    }

    [Fact]
    public void TheFirstEndlessStartShowsTheLadderTutorialOnceAndTheHudShowsTheTarget()
    {
        bool clock = LocalTime.HaveLocal;
        LocalTime.HaveLocal = true; // the trusted clock was reached
        LadderDataModule ladder = ModuleManager.GetLadderDataModule();
        ladder.SetLadderTask_isDone(1, false); // never played endless
        ladder.SetLadderTask_isDone(2, false);
        ModulePrefs.SetBool("filed_CanShowStartUpEffect" + ladder.LadderElement.LadderData.ID, false);
        StartLevel();
        GameObject warning = Child(GameLauncher.instance.gameObject, "UIWarningUIView(Clone)");
        EndlessFromReportHome();
        bool board1 = Child(warning, "m_Board_1").activeSelf;
        string text1 = Child(warning, "lbl_Tutorial_1").GetComponent<UILabel>().text;
        EngineLoop.Frames(70);
        Click(warning, "btn_TutorialStep");
        EngineLoop.Frames(130);
        string text2 = Child(warning, "lbl_Tutorial_2").GetComponent<UILabel>().text;
        bool board2 = Child(warning, "m_Board_2").activeSelf;
        Click(warning, "btn_TutorialStep");
        EngineLoop.Frames(30);
        GameObject hud = Views.GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).ViewRootObj;
        string target = Child(hud, "lbl_LadderTargetScore").GetComponent<UILabel>().text;
        bool ladderShown = Child(hud, "Group_LadderInfo").activeInHierarchy;

        EndlessFromReportHome();
        bool again = Child(warning, "m_Board_1").activeSelf;
        EngineLoop.Frames(120);
        LocalTime.HaveLocal = clock;

        Assert.True(board1);
        Assert.Equal(LanguageManager.GetInfoByID(1175).Replace("\\n", "\n"), text1);
        Assert.True(board2);
        Assert.Equal(LanguageManager.GetInfoByID(1176).Replace("\\n", "\n"), text2);
        Assert.Equal(ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore.ToString(), target);
        Assert.True(ladderShown);
        Assert.False(again);
        Assert.NotEqual(0f, Time.timeScale); // the tutorial's pause is over
        Assert.Equal(MatchType.Infinite, ModuleManager.GetGameController.m_mathchType);
    }

    // Endless with the ladder's markers and target line shown: the trusted clock reached, the start's
    // tutorial seen. Returns the clock's state before, for the test to put back.
    static bool EndlessWithTheLadderShown()
    {
        bool clock = LocalTime.HaveLocal;
        LocalTime.HaveLocal = true;
        ModuleManager.GetLadderDataModule().SetLadderTask_isDone(1, true);
        ModuleManager.GetLadderDataModule().SetLadderTask_isDone(2, true);
        StartLevel();
        EndlessFromReportHome();
        return clock;
    }

    [Fact]
    public void EndlessSegmentsFollowOnAndGoUnderTheLadderTargetLine()
    {
        bool clock = EndlessWithTheLadderShown();
        GameObject first = SceneController.instance.m_maps[0];
        StartedGame.PlayUntil(() => SceneController.instance.m_count >= 8, 3000);
        LocalTime.HaveLocal = clock;
        Transform maps = SceneController.instance.transform;

        Assert.InRange(SceneController.instance.m_count, 8, 9); // segments keep coming
        Assert.DoesNotContain(first, SceneController.instance.m_maps); // and the passed ones go
        Assert.Equal(2, SceneController.instance.m_maps.Count);
        Assert.Equal("75%", maps.GetChild(2).Find("Group_Info/lbl_Txt").GetComponent<UILabel>().text);
        Assert.True(maps.Find("Effect_LdTarget").GetComponent<Collider>().enabled);
    }

    // After three low-score games in a row endless draws its segments from the easy waves (Cannon_wave2);
    // when their two rows are used up the normal waves take over.
    [Fact]
    public void TheEasyWavesRunOutIntoTheNormalOnes()
    {
        bool clock = EndlessWithTheLadderShown();
        for (int i = 0; i < 3; i++) ModuleManager.GetGameDataModule().SaveHistoryScore(); // as each game ends, none reaching 50
        int count = SceneController.instance.m_count;
        for (int i = 0; i < 5; i++) SceneController.instance.LoadMap(); // as the player moves on
        LocalTime.HaveLocal = clock;

        Assert.Equal(count + 5, SceneController.instance.m_count);
    }

    // The player meeting the ladder target line in endless tips the HUD with the reached target.
    [Fact]
    public void ReachingTheLadderTargetShowsItsTip()
    {
        bool clock = EndlessWithTheLadderShown();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_ArriveLadderTarget, true); // as the target line's contact sends it
        EngineLoop.Frames(5);
        LocalTime.HaveLocal = clock;
        GameObject tip = Child(GameLauncher.instance.gameObject, "Group_NormalTxtTips/UIEffect_UI_TxtTips_Effect1");

        string target = ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore.ToString();
        Assert.Equal(LanguageManager.GetInfoByID(1159).Replace("XXXX", target), Child(tip, "lbl_Txt").GetComponent<UILabel>().text);
    }

    // As the report's Home button: endless mode and its map; then the home's Btn_InfiniteStart.
    static void EndlessFromReportHome()
    {
        if (Views.IsOpened(ViewNames.PLAY_VIEW)) Views.CloseView(ViewNames.PLAY_VIEW);
        ModuleManager.GetGameController.m_mathchType = MatchType.Infinite;
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_ID.START_GAME, GameType.LOAD));
        EngineLoop.Frames(30);
        // The home (another part) is not reopened here: its button's bound handler runs as its click would.
        EventDelegate.Execute(Child(GameLauncher.instance.mainUI, "Btn_InfiniteStart").GetComponent<UIButton>().onClick);
        EngineLoop.Frames(75);
    }
}
