using System;
using LocalModels.Bean;
using UnityEngine;
using Xunit;

// The trusted clock (J42), the ladder season (J27) and the turntable (J28), in the started game.
[Collection("Game")]
public class LadderTests
{
    readonly StartedGame game;

    public LadderTests(StartedGame game)
    {
        this.game = game;
    }

    static ZS_ViewSystemController Views { get { return ZS_Entity<ZS_ViewSystemController>.GetEntity(); } }

    static void SetDiamonds(int n)
    {
        GameDataModule gd = ModuleManager.GetGameDataModule();
        gd.ChangeDiamond(n - gd.GetDiamond());
    }

    [Fact]
    public void TheClockTakesTheTimeServicesAnswer()
    {
        int today = ModuleManager.GetGameDataModule().today;
        LocalTime.HaveLocal = false;
        LocalServers.Enabled = true;
        for (int i = 0; i < 16 * 60 && !LocalTime.HaveLocal; i++) EngineLoop.Frame();
        bool haveLocal = LocalTime.HaveLocal;
        TimeSpan off = LocalTime.now - DateTime.Now;

        LocalServers.Enabled = false;
        LocalTime.HaveLocal = false;
        ModuleManager.GetGameDataModule().today = today;
        Assert.True(haveLocal);
        Assert.InRange(off.TotalSeconds, -5, 5);
    }

    [Fact]
    public void ASeasonRollingAt20hCreditsTheRankSectionsReward()
    {
        LadderDataModule ladder = ModuleManager.GetLadderDataModule();
        int stars = LocalDatabase.StarCount, diamonds = ModuleManager.GetGameDataModule().GetDiamond();
        int season = ladder.CurrentSeason, today = ModuleManager.GetGameDataModule().today;
        ladder.listPlayer.Find(p => p.m_ID == "-1").m_Score = 1000000; // the player tops the list
        ladder.SetCurrentSeason(0);
        DateTime noon = DateTime.Today.AddHours(12);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshTime, noon);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshTime, noon.AddDays(1));
        int starsGot = LocalDatabase.StarCount - stars, diamondsGot = ModuleManager.GetGameDataModule().GetDiamond() - diamonds;
        int tier = ladder.LadderID, rewardID = ladder.ShowRewardID;
        LadderReportType result = (LadderReportType)ladder.ShowRewardType;

        ladder.SetLadderID(1);
        ladder.SetShowRewardID(-1);
        ladder.SetShowRewardType(-1);
        ladder.SetCurrentSeason(season);
        ModuleManager.GetGameDataModule().today = today;
        LocalDatabase.StarCount = stars;
        SetDiamonds(diamonds);
        Assert.Equal(LadderReportType.Up, result);
        Assert.Equal(2, tier);
        Assert.Equal(1, rewardID); // Ladder_Reward 1: tier 1 up, 100 stars and 5 diamonds
        Assert.Equal(100, starsGot);
        Assert.Equal(5, diamondsGot);
    }

    [Fact]
    public void ASpinCostsFiveTimesSpinsPlusFiveAndGrantsThePrizeTheTipsName()
    {
        TurntableDataModule turntable = ModuleManager.GetTurntableDataModule();
        int stars = LocalDatabase.StarCount, diamonds = ModuleManager.GetGameDataModule().GetDiamond(), spins = turntable.TurnTimes;
        SetDiamonds(100);
        Views.OpenView(ViewNames.m_TurntableViewModule);
        turntable.TurnTimes = 2; // after the view's new-day reset
        GameObject view = GameObject.Find("UITurntableUIView(Clone)");
        UICamera.DispatchClick(GameObject.Find("btn_Diamon"));
        for (int i = 0; i < 15 * 60 && !Views.IsOpened(ViewNames.TurntableTipsViewModule); i++) EngineLoop.Frame();
        EngineLoop.Frames(60);
        Turntable_table prize = TurntableTipsViewModule._reward;
        int diamondsGot = ModuleManager.GetGameDataModule().GetDiamond() - 100, starsGot = LocalDatabase.StarCount - stars;
        string tips = game.Label(GameObject.Find("UITurntableTipsView(Clone)"), "Num");
        Views.CloseView(ViewNames.TurntableTipsViewModule);
        int spun = turntable.TurnTimes;
        SetDiamonds(19); // the fourth spin costs 20
        UICamera.DispatchClick(GameObject.Find("btn_Diamon"));
        int refusedDiamonds = ModuleManager.GetGameDataModule().GetDiamond(), refusedSpins = turntable.TurnTimes;
        string prompt = game.Label(GameObject.Find("UIPromptUIView(Clone)"), "Label");

        Views.CloseView(ViewNames.PromptUI);
        Views.CloseView(ViewNames.m_TurntableViewModule);
        turntable.TurnTimes = spins;
        LocalDatabase.StarCount = stars;
        SetDiamonds(diamonds);
        Assert.NotNull(view);
        Assert.Equal(3, spun);
        Assert.Equal(-15 + (prize.type == (int)AwardType.Diamonds ? prize.num : 0), diamondsGot);
        Assert.Equal(prize.type == (int)AwardType.Star ? prize.num : 0, starsGot);
        Assert.Equal("X " + prize.num, tips);
        Assert.Equal(19, refusedDiamonds);
        Assert.Equal(3, refusedSpins);
        Assert.Equal("Not enough diamonds", prompt);
    }

    // The video button spins once the ad pays; an ad that can't be shown (no ad unit loaded, the ad
    // manager's own no-video path) answers unrewarded and leaves the spins and their price alone.
    [Fact]
    public void AnUnrewardedVideoUsesNoSpin()
    {
        TurntableDataModule turntable = ModuleManager.GetTurntableDataModule();
        Views.OpenView(ViewNames.m_TurntableViewModule);
        int spins = turntable.TurnTimes, videoSpins = turntable.FressTimes_Video;
        var adID = typeof(TorvadorAdManager).GetField("m_RewardVideoAdID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        object loaded = adID.GetValue(TorvadorAdManager.Instance);
        adID.SetValue(TorvadorAdManager.Instance, null);
        UICamera.DispatchClick(StartedGame.Child(GameObject.Find("UITurntableUIView(Clone)"), "btn_Video"));
        EngineLoop.Frames(60);
        int spinsAfter = turntable.TurnTimes, videoSpinsAfter = turntable.FressTimes_Video;

        adID.SetValue(TorvadorAdManager.Instance, loaded);
        Views.CloseView(ViewNames.m_TurntableViewModule);
        Assert.Equal(spins, spinsAfter);
        Assert.Equal(videoSpins, videoSpinsAfter);
    }
}
