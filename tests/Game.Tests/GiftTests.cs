/*
 * Each test uses the "Game" collection's shared StartedGame. It reads baselines, acts through real
 * views or data modules, and then puts stars, diamonds, chest slots and prefs back before
 * asserting, so later tests see the same state. The fixture's Log lets a test check that no
 * exception was written while it ran.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A chest opened and its items shown (J31), the stars of the result screen's video (J34) kept, the next-day
// role (J29) and the report's timed gift pack (J32), in the started game.
[Collection("Game")]
public class GiftTests
{
    readonly StartedGame game;

    public GiftTests(StartedGame game)
    {
        this.game = game;
    }

    [Fact]
    public void AnOpenedChestCreditsEachItemItShows()
    {
        // Gains are measured as differences from these values, and the log count marks where this
        // test's entries begin.
        int stars = LocalDatabase.StarCount;
        int diamonds = ModuleManager.GetGameDataModule().GetDiamond();
        int logged = game.Log.Count;

        ViewTools.OpenBoxView(true, 2); // as the ladder's instant promotion opens its chest
        // The rewards are copied when the chest opens, so the comparison uses the list as it was
        // drawn.
        List<BoxReward> rewards = new List<BoxReward>(OpenBoxViewModule.rewards);
        GameObject view = GameLauncher.instance.m_uiRoot.transform.Find("UIOpenBoxUIView(Clone)").gameObject;
        EngineLoop.Frames(60);
        List<string> shown = new List<string>();
        // Each click on ScreenButton moves on to the next item. There are at most ten clicks,
        // stopping once the view closes, and an item whose Detail panel is hidden is recorded as
        // an empty name.
        for (int i = 0; i < 10 && view.activeSelf; i++)
        {
            shown.Add(StartedGame.Child(view, "Detail").activeSelf ? StartedGame.Child(view, "icon").GetComponent<UISprite>().spriteName : "");
            UICamera.DispatchClick(StartedGame.Child(view, "ScreenButton"));
            EngineLoop.Frames(60);
        }
        // Item ID 1 is compared with the star gain and ID 2 with the diamond gain, summed over all
        // rewards.
        int starItem = rewards.Where(r => r.itemID == 1).Sum(r => r.num);
        int diamondItem = rewards.Where(r => r.itemID == 2).Sum(r => r.num);
        int gotStars = LocalDatabase.StarCount - stars;
        int gotDiamonds = ModuleManager.GetGameDataModule().GetDiamond() - diamonds;
        // Stars are set back directly, and diamonds are changed by the negative of the gain.
        LocalDatabase.StarCount = stars;
        ModuleManager.GetGameDataModule().ChangeDiamond(-gotDiamonds);

        Assert.False(view.activeSelf);
        Assert.True(rewards.Count >= 2);
        Assert.Equal("star2", shown[0]);
        Assert.Equal(starItem, gotStars);
        Assert.Equal(diamondItem, gotDiamonds);
        Assert.InRange(starItem, 40, 60); // Box_Sheet1 row 2: starMin..starMax
        Assert.DoesNotContain(game.Log.Skip(logged), l => l.StartsWith("Exception"));
    }

    // A chest being unlocked, as the home's unlock button sets it (iron chest: three hours), cut by the
    // hour the home's chest video pays (GameStartViewModule.OnViewVideo_Box).
    [Fact]
    public void TheChestVideoCutsAnHourOffTheUnlockTime()
    {
        // The first chest slot is made an unlocking chest with boxID 2 and 3 × 3600 = 10800 s
        // left, and box_startTimer is triggered before the cut.
        BoxDataInfo box = ModuleManager.GetGameDataModule().BoxDM.boxColumnDatas[0];
        box.boxID = 2;
        box.unlockState = BoxDataInfo.BoxStateType.Unlocking;
        box.leftTime = 3 * 3600;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.box_startTimer, string.Empty);
        // Cutting one hour leaves 10800 − 3600 = 7200 s, so the chest is not finished and the call
        // returns false.
        bool finished = BoxManager.Instance.CutTime(3600);
        int left = box.leftTime;

        // The slot is put back to an empty locked state, and the timer trigger is sent again.
        box.boxID = 0;
        box.unlockState = BoxDataInfo.BoxStateType.Lock;
        box.leftTime = 0;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.box_startTimer, string.Empty);
        Assert.False(finished);
        Assert.Equal(2 * 3600, left);
    }

    [Fact]
    public void TheResultVideosTwoHundredStarsAreKept()
    {
        int stars = LocalDatabase.StarCount;

        // A positive amount with CurrencyType.star credits 200 stars.
        ViewTools.DoConsumption(200, CurrencyType.star); // what the result screen's video pays (YieldDoVideoReward)
        // The pref is read directly, so the check covers the stored count and not only the
        // in-memory one.
        int kept = PlayerPrefs.GetInt("__Prefkey__StarCount");
        LocalDatabase.StarCount = stars;

        Assert.Equal(stars + 200, kept);
    }

    [Fact]
    public void TheNextDayRoleCountsDownTheFirstDayAndIsClaimedADayLater()
    {
        var views = ZS_Entity<ZS_ViewSystemController>.GetEntity();
        // With the first login one hour ago and the role due a day after it, 24 − 1 = 23 h remain,
        // which shows as 22:59:ss once a few seconds pass.
        LocalTime.now = System.DateTime.Now;
        PlayerPrefs.SetString("FirstLoginTime", DateTimeTool.DateTimeToString(LocalTime.now.AddHours(-1)));
        views.OpenView(ViewNames.ROLELOCK);
        GameObject view = GameLauncher.instance.m_uiRoot.transform.Find("UIRoleLockUIView(Clone)").gameObject;
        bool claimOnTheFirstDay = StartedGame.Child(view, "RoleLockButton").activeSelf;
        string left = game.Label(view, "RoleLockLabel");
        views.CloseView(ViewNames.ROLELOCK);
        // Moving the first login back a full day makes the claim button usable, and the click sets
        // PullNextDay.
        PlayerPrefs.SetString("FirstLoginTime", DateTimeTool.DateTimeToString(LocalTime.now.AddDays(-1)));
        views.OpenView(ViewNames.ROLELOCK);
        view = GameLauncher.instance.m_uiRoot.transform.Find("UIRoleLockUIView(Clone)").gameObject;
        UICamera.DispatchClick(StartedGame.Child(view, "RoleLockButton"));
        EngineLoop.Frames(10);

        Assert.False(claimOnTheFirstDay);
        Assert.StartsWith("22:59:", left);
        Assert.True(ModuleManager.GetGameDataModule().PullNextDay);
    }

    [Fact]
    public void TheTimedGiftPackWaitsOutItsTimeCountingDown()
    {
        GameDataModule data = ModuleManager.GetGameDataModule();
        LocalTime.now = System.DateTime.Now;
        ModuleManager.GetExcelDataModule().SetLastLoginTime();
        // SetLastLoginTime has just marked now, so the pack is not offered yet and its 30-minute
        // wait has barely started.
        bool offeredAtOnce = data.IsCanPackage();
        System.TimeSpan left = data.GetPackageTimeSpan();
        // Backdating the last login by 31 minutes passes the 30-minute wait, so the pack is
        // offered.
        PlayerPrefs.SetString("LastLoginTime", DateTimeTool.DateTimeToString(LocalTime.now.AddMinutes(-31)));

        Assert.False(offeredAtOnce);
        Assert.InRange(left.TotalMinutes, 29.9, 30); // Timegift_Time row 1
        Assert.True(data.IsCanPackage());
    }
}
