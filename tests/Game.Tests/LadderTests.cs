/*
 * Tests the clock, the ladder and the turntable through the started game's modules. Ladder seasons
 * are driven by OnRefreshTime triggers with chosen times. A test sets the season to 0, sends one
 * time so the module settles the current season, then sends a later time to roll it and reads the
 * report fields. Turntable tests click the real buttons and wait frames for the tips view. Stars,
 * diamonds, tier, season, today and spin counts are restored before asserting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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

    /// <summary>
    /// Fetches the shared view controller on each use.
    /// </summary>
    static ZS_ViewSystemController Views { get { return ZS_Entity<ZS_ViewSystemController>.GetEntity(); } }

    /// <summary>
    /// Sets an absolute diamond count through a relative change; for example, going from 37 to 100
    /// changes it by +63.
    /// </summary>
    static void SetDiamonds(int n)
    {
        GameDataModule gd = ModuleManager.GetGameDataModule();
        gd.ChangeDiamond(n - gd.GetDiamond());
    }

    [Fact]
    public void TheClockTakesTheTimeServicesAnswer()
    {
        int today = ModuleManager.GetGameDataModule().today;
        // HaveLocal is cleared so the loop can see the time service set it again.
        LocalTime.HaveLocal = false;
        LocalServers.Enabled = true;
        // Up to 16 × 60 frames are allowed for the answer, stopping as soon as it arrives.
        for (int i = 0; i < 16 * 60 && !LocalTime.HaveLocal; i++) EngineLoop.Frame();
        bool haveLocal = LocalTime.HaveLocal;
        // The clock's time must be within five seconds of the machine clock.
        TimeSpan off = LocalTime.now - DateTime.Now;

        // The servers are turned off, HaveLocal is cleared and today is put back to the value read
        // at the start.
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
        // Exactly one 20:00 rollover falls between noon today and noon tomorrow, so the second
        // trigger reports one season.
        ladder.SetCurrentSeason(0);
        DateTime noon = DateTime.Today.AddHours(12);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshTime, noon);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshTime, noon.AddDays(1));
        int starsGot = LocalDatabase.StarCount - stars, diamondsGot = ModuleManager.GetGameDataModule().GetDiamond() - diamonds;
        // Topping tier 1 moves the player up to tier 2 and shows reward row 1.
        int tier = ladder.LadderID, rewardID = ladder.ShowRewardID;
        LadderReportType result = (LadderReportType)ladder.ShowRewardType;

        // Tier, report fields, season, today, stars and diamonds are put back before the asserts.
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

    // A season missed after the one reported costs one tier: topping tier 2 goes up to tier 3 for the
    // season played, and back to tier 2 for the one missed.
    [Fact]
    public void ASeasonMissedCostsOneTier()
    {
        LadderDataModule ladder = ModuleManager.GetLadderDataModule();
        ladder.SetLadderID(2);
        int from = ladder.LadderID;
        ladder.listPlayer.Find(p => p.m_ID == "-1").m_Score = 1000000;
        // Noon to noon two days later crosses two 20:00 rollovers, one played season and one
        // missed.
        ladder.SetCurrentSeason(0);
        DateTime noon = DateTime.Today.AddHours(12);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshTime, noon);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshTime, noon.AddDays(2));

        Assert.Equal(2, from);
        Assert.Equal(2, ladder.LadderID);
        Assert.Equal(LadderReportType.Down, (LadderReportType)ladder.ShowRewardType);
    }

    // A season day runs from the module's rollover to the next one, and as its moments pass the ladder's
    // other players reach the score of the latest one.
    [Fact]
    public void WithinASeasonDayTheSeasonStaysAndThePlayersReachTheirLatestScore()
    {
        LadderDataModule ladder = ModuleManager.GetLadderDataModule();
        // As the module counts: the local 1970-01-01, and the day turning 20 h after midnight UTC.
        DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        DateTime day = DateTime.SpecifyKind(epoch.AddDays(20000).AddHours(-20), DateTimeKind.Utc);
        ladder.SetCurrentSeason(0);
        // One hour after the start of season 20000, then one hour after the start of season 20001,
        // which is the season rolled to and reported.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshTime, day.AddHours(1));
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshTime, day.AddDays(1).AddHours(1)); // reported: new players
        int season = ladder.CurrentSeason;
        // With no time remaining, a refresh twelve hours later in the same season must keep season
        // 20001 and bring each other player to its largest moment score.
        ladder.SetRemainingTime(0); // the day's moments all passed
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshTime, day.AddDays(1).AddHours(13));
        // The player itself has ID "-1" and is left out, as is any player with no moment scores.
        List<LadderPlayer> others = ladder.listPlayer.FindAll(p => p.m_ID != "-1" && p.ListMomentScore.Count > 0);

        Assert.Equal(20001, season);
        Assert.Equal(season, ladder.CurrentSeason);
        Assert.NotEmpty(others);
        Assert.All(others, p => Assert.Equal(p.ListMomentScore.Max(), p.m_Score));
    }

    [Fact]
    public void ASpinCostsFiveTimesSpinsPlusFiveAndGrantsThePrizeTheTipsName()
    {
        TurntableDataModule turntable = ModuleManager.GetTurntableDataModule();
        // The price is 5 × spins + 5. At 2 spins a spin costs 15, hence the −15 below, and at 3
        // spins it costs 20.
        int stars = LocalDatabase.StarCount, diamonds = ModuleManager.GetGameDataModule().GetDiamond(), spins = turntable.TurnTimes;
        SetDiamonds(100);
        Views.OpenView(ViewNames.m_TurntableViewModule);
        turntable.TurnTimes = 2; // after the view's new-day reset
        GameObject view = GameObject.Find("UITurntableUIView(Clone)");
        UICamera.DispatchClick(GameObject.Find("btn_Diamon"));
        // The spin animation runs up to 15 × 60 frames until the tips view opens, and then 60 more
        // frames.
        for (int i = 0; i < 15 * 60 && !Views.IsOpened(ViewNames.TurntableTipsViewModule); i++) EngineLoop.Frame();
        EngineLoop.Frames(60);
        Turntable_table prize = TurntableTipsViewModule._reward;
        int diamondsGot = ModuleManager.GetGameDataModule().GetDiamond() - 100, starsGot = LocalDatabase.StarCount - stars;
        // The tips view's Num label must read "X " followed by the prize amount.
        string tips = game.Label(GameObject.Find("UITurntableTipsView(Clone)"), "Num");
        Views.CloseView(ViewNames.TurntableTipsViewModule);
        int spun = turntable.TurnTimes;
        SetDiamonds(19); // the fourth spin costs 20
        UICamera.DispatchClick(GameObject.Find("btn_Diamon"));
        // A refused spin must leave the 19 diamonds and the 3 spins as they were, and show a
        // prompt.
        int refusedDiamonds = ModuleManager.GetGameDataModule().GetDiamond(), refusedSpins = turntable.TurnTimes;
        string prompt = game.Label(GameObject.Find("UIPromptUIView(Clone)"), "Label");

        Views.CloseView(ViewNames.PromptUI);
        Views.CloseView(ViewNames.m_TurntableViewModule);
        turntable.TurnTimes = spins;
        LocalDatabase.StarCount = stars;
        SetDiamonds(diamonds);
        Assert.NotNull(view);
        Assert.Equal(3, spun);
        // The diamond gain nets −15 for the spin, plus the prize when the prize is diamonds.
        Assert.Equal(-15 + (prize.type == (int)AwardType.Diamonds ? prize.num : 0), diamondsGot);
        Assert.Equal(prize.type == (int)AwardType.Star ? prize.num : 0, starsGot);
        Assert.Equal("X " + prize.num, tips);
        Assert.Equal(19, refusedDiamonds);
        Assert.Equal(3, refusedSpins);
        Assert.Equal("Not enough diamonds", prompt);
    }

    // The video button spins once the ad pays; an ad that can't be shown (no ad unit loaded, the ad
    // manager's own no-video path) answers unrewarded and leaves the spins and their price alone, and the
    // button's next video, which pays, spins.
    [Fact]
    public void AnUnrewardedVideoUsesNoSpin()
    {
        TurntableDataModule turntable = ModuleManager.GetTurntableDataModule();
        Views.OpenView(ViewNames.m_TurntableViewModule);
        int spins = turntable.TurnTimes, videoSpins = turntable.FressTimes_Video;
        // The private reward-video ID is read by reflection and set to null, so the ad manager has
        // no video to show. It is put back after the first click.
        var adID = typeof(TorvadorAdManager).GetField("m_RewardVideoAdID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        object loaded = adID.GetValue(TorvadorAdManager.Instance);
        adID.SetValue(TorvadorAdManager.Instance, null);
        GameObject video = StartedGame.Child(GameObject.Find("UITurntableUIView(Clone)"), "btn_Video");
        UICamera.DispatchClick(video);
        EngineLoop.Frames(60);
        int spinsAfter = turntable.TurnTimes, videoSpinsAfter = turntable.FressTimes_Video;
        adID.SetValue(TorvadorAdManager.Instance, loaded);
        // With the ID restored, the same button's video pays, and the wait ends when the tips view
        // opens with one more spin counted.
        UICamera.DispatchClick(video);
        for (int i = 0; i < 15 * 60 && !Views.IsOpened(ViewNames.TurntableTipsViewModule); i++) EngineLoop.Frame();
        int spinsPaid = turntable.TurnTimes;

        Views.CloseView(ViewNames.TurntableTipsViewModule);
        Views.CloseView(ViewNames.m_TurntableViewModule);
        Assert.Equal(spins, spinsAfter);
        Assert.Equal(videoSpins, videoSpinsAfter);
        Assert.Equal(spins + 1, spinsPaid);
    }
}
