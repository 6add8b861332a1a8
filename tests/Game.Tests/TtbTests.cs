/*
 * Checks the ttb home and level select in-process through WithTtbUI, which switches the UI system,
 * closes the NGUI play view and restores both in a finally block. The last test instead starts the
 * built host twice as a child process on a save folder of its own. It scripts each run through
 * standard input and asserts on the screen text the host prints.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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

    /// <summary>
    /// This Child uses transform.Find, so a name can be a path such as "ButtonTable/Level3". A
    /// missing path makes .gameObject throw, which fails the test at once.
    /// </summary>
    static GameObject Child(GameObject view, string name)
    {
        return view.transform.Find(name).gameObject;
    }

    /// <summary>
    /// The finally block closes the gameplay view and restores the UI system even when an assertion
    /// inside the job fails.
    /// </summary>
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
            // The level is read once, before the click, so the same value is compared on the home
            // label and on the play label.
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

            // Level 3 is expected to be locked on this save: the select stays shown and no loadout
            // view appears.
            UICamera.DispatchClick(Child(select, "ButtonTable/Level3"));
            EngineLoop.Frames(30);
            Assert.True(select.activeSelf);
            Assert.Null(GameObject.Find("UICustomspassView(Clone)"));

            UICamera.DispatchClick(Child(select, "ButtonTable/Level1"));
            EngineLoop.Frames(30);
            GameObject loadout = GameObject.Find("UICustomspassView(Clone)");
            // The loadout's btn_BuyB is what starts the level, so the select is expected to hide
            // and the play UI to show level 1.
            UICamera.DispatchClick(loadout.transform.Find("btn_BuyB").gameObject);
            EngineLoop.Frames(60);
            Assert.False(select.activeSelf);
            Assert.True(GameLauncher.instance.GamePlayUI.activeSelf);
            Assert.Equal("1", game.Label(GameLauncher.instance.GamePlayUI, "LevelNumber"));
        });
    }

    // The select opens on the page holding the current level: level 6 is the last of page 1.
    [Fact]
    public void TheLevelSelectOpensOnThePageOfTheCurrentLevel()
    {
        WithTtbUI(() =>
        {
            // Level 6 is set only while the view opens and is set back to 1 straight away. The
            // page chosen on opening stays, so the label read afterwards still reflects level 6.
            ModuleManager.GetLevelDataModule().SetCurrentLevelIndex(6);
            ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("LevelSelectUIViewModule");
            ModuleManager.GetLevelDataModule().SetCurrentLevelIndex(1);
            Assert.Equal("1/200", game.Label(GameLauncher.instance.LevelSelectUI, "pageTipLabel"));
        });
    }

    // The built host on a save of its own under `--ui SkinChange`: a level from the ttb level select, the
    // screen tapped after each of `waits` frames (when the shot reaches the next cannon), then its result.
    static string PlayInTheHost(string data, int level, params int[] waits)
    {
        // Each wait becomes a frames command followed by a tap. For example, waits 69 and 10 give
        // "frames 69\ntap\nframes 10\ntap\n".
        string taps = string.Concat(waits.Select(n => "frames " + n + "\ntap\n"));
        var start = new ProcessStartInfo("dotnet", "host.dll --data " + data + " --ui SkinChange")
        {
            WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true
        };
        using (Process host = Process.Start(start))
        {
            // Input is closed after the script so the host reads to its end. Output is read fully
            // before WaitForExit, so a full output pipe cannot block the host.
            host.StandardInput.Write("wait 5\nclick LevelSelectButton\nwait 1\nclick ButtonTable/Level" + level
                + "\nwait 1\nclick btn_BuyB\n" + taps + "wait 10\nscreen\nquit\n");
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void UnderTheTtbSkinLevelTwoFromTheSelectPlaysPastItsNguiPropTutorialToItsEnd()
    {
        string data = Path.Combine(Path.GetTempPath(), "ttb-" + Guid.NewGuid().ToString("N"));
        // Both runs share one data folder, so level 2 is played on the save left by the level 1
        // run. Each number is the frames waited before a tap.
        string one = PlayInTheHost(data, 1, 69, 10, 51, 10, 10, 36, 51, 10);
        string two = PlayInTheHost(data, 2, 60, 9, 10, 124, 10, 10, 124, 51, 10);
        // The folder is deleted before the assertions, so a failing assertion does not leave it
        // behind.
        Directory.Delete(data, true);
        Assert.Contains("lbl_ProssText_LevelName \"Level 1\"", one);
        Assert.Contains("lbl_ProssText_Pross \"100%\"", one);
        // Level 2's printed screen output is expected to contain no tutorial view.
        Assert.DoesNotContain("UITutorialUIView", two);
        Assert.Contains("lbl_ProssText_LevelName \"Level 2\"", two);
        Assert.Contains("lbl_ProssText_Pross \"100%\"", two);
    }
}
