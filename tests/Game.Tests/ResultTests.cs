using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Dying and continuing (J16) and the result of a cleared level (J15) in the started game (Default UI: the
// ttb continue and result views): level 1 played as PlayTests does, a death forced from the turning cannon.
[Collection("Game")]
public class ResultTests
{
    readonly StartedGame game;

    public ResultTests(StartedGame game)
    {
        this.game = game;
    }

    static void Click(GameObject view, string name)
    {
        UICamera.DispatchClick(view.transform.Find(name).gameObject);
        EngineLoop.Frames(30);
    }

    // Level 1 entered and played cannon to cannon until `stop` holds.
    static void PlayLevelOneUntil(Func<bool> stop)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, "1|1");
        StartedGame.PlayUntil(stop, 4000);
    }

    // Dies in the second segment (half the level climbed, so a continue is offered) and waits for the offer.
    static GameObject DieOnTheTurningCannon()
    {
        PlayLevelOneUntil(() => StartedGame.Loaded() is BoomRotation);
        ZSBoomAbstract turning = StartedGame.Loaded();
        while (Math.Abs(turning.GetCurrentAngle()) < 30) EngineLoop.Frame();
        return DieAndWaitForTheOffer();
    }

    static GameObject DieAndWaitForTheOffer()
    {
        StartedGame.Tap();
        GameObject offer = GameLauncher.instance.GameContinueUI;
        for (int i = 0; i < 300 && !offer.activeSelf; i++) EngineLoop.Frame();
        Assert.True(offer.activeSelf);
        return offer;
    }

    // As the ttb home leaves a run (ttbGameContinueUIView.BackHomeUI), without opening it.
    static void LeaveTheRun()
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("GameplayUIViewModule");
        ModuleManager.GetGameController.RespawnDestroyController();
        EngineLoop.Frame();
    }

    [Fact]
    public void AContinueByVideoPutsThePlayerBackOnTheLastCannon()
    {
        GameObject offer = DieOnTheTurningCannon();
        int logged = game.Log.Count;
        Assert.Equal("300", game.Label(offer, "ConsumeStarCount"));

        Click(offer, "AdButton");
        EngineLoop.Frames(60);
        Assert.False(offer.activeSelf);
        Assert.True(GameLauncher.instance.GamePlayUI.activeSelf);
        ZSBoomAbstract cannon = PlayerController.instance.CurrentCannonBase;
        Assert.True(cannon is BoomRotation);
        Assert.Equal("1_map1002", cannon.transform.parent.name);
        Assert.DoesNotContain(game.Log.Skip(logged), l => l.StartsWith("Exception"));
        LeaveTheRun();
    }

    // The continue reloads the map in one frame; the sliding cannon must build a fresh tween and slide again.
    [Fact]
    public void AContinueAtTheSlidingCannonSetsItSlidingAgainAndTheRunGoesOn()
    {
        PlayLevelOneUntil(() => StartedGame.Loaded() is BoomMove);
        Transform sliding = ((BoomMove)StartedGame.Loaded()).m_cannon.transform;
        while (Math.Abs(sliding.localPosition.x) < 1.5f) EngineLoop.Frame();
        Click(DieAndWaitForTheOffer(), "AdButton");
        EngineLoop.Frames(60);
        sliding = ((BoomMove)PlayerController.instance.CurrentCannonBase).m_cannon.transform;
        float x = sliding.localPosition.x;
        EngineLoop.Frames(30);
        Assert.NotEqual(x, sliding.localPosition.x);
        StartedGame.PlayUntil(() => StartedGame.Loaded() != null && StartedGame.Loaded().transform.parent.name == "1_map1004", 1500);
        Assert.Equal("1_map1004", PlayerController.instance.CurrentCannonBase.transform.parent.name);
        LeaveTheRun();
    }

    // Under SkinChange the NGUI respawn view offers the continue; its video reopens the NGUI home on the way
    // back (RespawnViewModule.DoRespawn). Level 1 cleared, as the home's first-show rule would restart it.
    [Fact]
    public void UnderSkinChangeAContinueByVideoPutsThePlayerBackOnTheLastCannon()
    {
        UISystemType ui = GameLauncher.instance.gameUISystem;
        GameLauncher.instance.gameUISystem = UISystemType.SkinChange;
        LevelDataModule levels = ModuleManager.GetLevelDataModule();
        levels.SaveLevelID(levels.GetChapterDataElement(1).GetLevelAsIndex(1).data.ID);
        int logged = game.Log.Count;
        try
        {
            PlayLevelOneUntil(() => StartedGame.Loaded() is BoomRotation);
            ZSBoomAbstract turning = StartedGame.Loaded();
            while (Math.Abs(turning.GetCurrentAngle()) < 30) EngineLoop.Frame();
            StartedGame.Tap();
            GameObject offer = null;
            for (int i = 0; i < 300 && offer == null; i++, EngineLoop.Frame()) offer = GameObject.Find("UIRespawnUIView(Clone)");

            UICamera.DispatchClick(offer.transform.Find("Btn_AD").gameObject);
            EngineLoop.Frames(120);
            Assert.Null(GameObject.Find("UIRespawnUIView(Clone)"));
            ZSBoomAbstract cannon = PlayerController.instance.CurrentCannonBase;
            Assert.True(cannon is BoomRotation);
            Assert.Equal("1_map1002", cannon.transform.parent.name);
            Assert.DoesNotContain(game.Log.Skip(logged), l => l.StartsWith("Exception"));
        }
        finally
        {
            GameLauncher.instance.gameUISystem = ui;
            LeaveTheRun();
        }
    }

    [Fact]
    public void AContinueForStarsIsRefusedWithTooFewAndNoGoesHome()
    {
        GameObject offer = DieOnTheTurningCannon();
        int stars = LocalDatabase.StarCount;
        LocalDatabase.StarCount = 299;
        try
        {
            Click(offer, "YesButton");
            GameObject dialog = GameLauncher.instance.ModelDialogUI;
            Assert.True(dialog.activeSelf);
            Assert.Equal("Star not enough! Back to Home?", game.Label(dialog, "Content"));
            Assert.Equal(299, LocalDatabase.StarCount);

            Click(dialog, "NoButton");
            Assert.False(dialog.activeSelf);
            Assert.True(offer.activeSelf);
            Click(offer, "NoButton");
            Assert.False(offer.activeSelf);
            Assert.True(GameLauncher.instance.homeUI.activeSelf);
        }
        finally
        {
            LocalDatabase.StarCount = stars;
            ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("HomeUIViewModule");
        }
    }

    // A death in the level's first cannons (below the continue's line) ends the run at once: home, one game over counted.
    [Fact]
    public void AnEarlyDeathGoesHomeAndCountsOneGameOver()
    {
        int overs = PlayerPrefs.GetInt("GameOverTimes", 0);
        PlayLevelOneUntil(() => StartedGame.Loaded() != null);
        UnityEngine.Object.FindObjectsOfType<ObstacleWall>().First().OnCollisionRegister(null); // the player hits a wall
        EngineLoop.Frames(180);
        try
        {
            Assert.False(GameLauncher.instance.GameContinueUI.activeSelf);
            Assert.True(GameLauncher.instance.homeUI.activeSelf);
            Assert.Equal(overs + 1, PlayerPrefs.GetInt("GameOverTimes", 0));
        }
        finally
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("HomeUIViewModule");
        }
    }

    [Fact]
    public void AClearedLevelShowsItsResultAndYesStartsTheNext()
    {
        PlayLevelOneUntil(() => ModuleManager.GetGameController.m_gameType == GameType.ENDING);
        GameObject result = GameLauncher.instance.GameResultUI;
        for (int i = 0; i < 300 && !result.activeSelf; i++) EngineLoop.Frame();
        Assert.True(result.activeSelf);
        Assert.Equal("LEVEL 1", game.Label(result, "LevelTip"));

        Click(result, "YesButton");
        Assert.False(result.activeSelf);
        Assert.Equal(2, ModuleManager.GetLevelDataModule().GetCurrentLevelIndex());
        Assert.Equal("Fristcannon", PlayerController.instance.CurrentCannonBase.name);
        ModuleManager.GetLevelDataModule().SetCurrentLevelIndex(1);
        LeaveTheRun();
    }

    // Past level 30 (ZSController.YieldDoOVer, ttbGamePlayUIViewModule.ViewOpen): level 31 entered as the
    // ttb home's button does, its HUD shows the banner, and clearing it shows the interstitial, then the result.
    [Fact]
    public void LevelThirtyOneShowsTheBannerAndTheInterstitialBeforeItsResult()
    {
        ModuleManager.GetLevelDataModule().SetCurrentLevelIndex(31);
        int logged = game.Log.Count;
        ttbGameController.Instance.EnterLevel("1|31");
        StartedGame.PlayUntil(() => ModuleManager.GetGameController.m_gameType == GameType.ENDING, 4000);
        GameObject result = GameLauncher.instance.GameResultUI;
        for (int i = 0; i < 300 && !result.activeSelf; i++) EngineLoop.Frame();
        var log = game.Log.Skip(logged).ToList();
        ModuleManager.GetLevelDataModule().SetCurrentLevelIndex(1);
        LeaveTheRun();

        Assert.Equal("LEVEL 31", game.Label(result, "LevelTip"));
        Assert.Equal(2, log.Count(l => l == "Log: MoPub banner shown: banner")); // the ttb HUD's and the NGUI play view's
        Assert.Contains("Log: MoPub interstitial shown: interstitial", log);
        Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
    }
}
