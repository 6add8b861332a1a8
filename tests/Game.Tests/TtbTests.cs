using System;
using UnityEngine;
using Xunit;

// The ttb home and level select (J13, J14) through their scene views, in the started game switched to
// the ttb UI for the test. The ttb UI never opens the NGUI play view, which the started game has open.
[Collection("Game")]
public class TtbTests
{
    readonly StartedGame game;

    public TtbTests(StartedGame game)
    {
        this.game = game;
    }

    static GameObject Child(GameObject view, string name)
    {
        return view.transform.Find(name).gameObject;
    }

    static void WithTtbUI(Action job)
    {
        UISystemType ui = GameLauncher.instance.gameUISystem;
        GameLauncher.instance.gameUISystem = UISystemType.SkinChange;
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.PLAY_VIEW);
        try
        {
            job();
        }
        finally
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("GameplayUIViewModule");
            GameLauncher.instance.gameUISystem = ui;
        }
    }

    [Fact]
    public void TheHomeShowsTheLevelAndItsButtonEntersIt()
    {
        WithTtbUI(() =>
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("HomeUIViewModule");
            GameObject home = GameLauncher.instance.homeUI;
            string level = ModuleManager.GetLevelDataModule().GetCurrentLevelIndex().ToString();
            Assert.Equal(level, game.Label(home, "currentLevelTipLabel"));
            Assert.Equal(LocalDatabase.StarCount.ToString(), game.Label(home, "currentStartTipLabel"));

            UICamera.DispatchClick(Child(home, "EnterLevelButton"));
            EngineLoop.Frames(60);
            Assert.False(home.activeSelf);
            Assert.True(GameLauncher.instance.GamePlayUI.activeSelf);
            Assert.Equal(level, game.Label(GameLauncher.instance.GamePlayUI, "LevelNumber"));
        });
    }

    [Fact]
    public void ALockedLevelDoesNothingAndAnOpenOneStartsAfterItsLoadout()
    {
        WithTtbUI(() =>
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("LevelSelectUIViewModule");
            GameObject select = GameLauncher.instance.LevelSelectUI;
            Assert.Equal("1/200", game.Label(select, "pageTipLabel"));

            UICamera.DispatchClick(Child(select, "ButtonTable/Level3"));
            EngineLoop.Frames(30);
            Assert.True(select.activeSelf);
            Assert.Null(GameObject.Find("UICustomspassView(Clone)"));

            UICamera.DispatchClick(Child(select, "ButtonTable/Level1"));
            EngineLoop.Frames(30);
            GameObject loadout = GameObject.Find("UICustomspassView(Clone)");
            UICamera.DispatchClick(loadout.transform.Find("btn_BuyB").gameObject);
            EngineLoop.Frames(60);
            Assert.False(select.activeSelf);
            Assert.True(GameLauncher.instance.GamePlayUI.activeSelf);
            Assert.Equal("1", game.Label(GameLauncher.instance.GamePlayUI, "LevelNumber"));
        });
    }
}
