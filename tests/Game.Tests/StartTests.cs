using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game started once for the whole run (its statics allow one start a process): a fresh save, scene 0
// loaded through the stand-in as the host does, then five seconds of frames. Tests of jobs that need the
// started game join the "Game" collection.
public class StartedGame
{
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
    public readonly List<string> Log = new List<string>();
    public readonly List<string> StartLog;

    public StartedGame()
    {
        Debug.onLog += (type, text) => Log.Add(type + ": " + text);
        Directory.CreateDirectory(DataPath);
        Application.persistentDataPath = DataPath;
        SceneManager.LoadScene(0);
        EngineLoop.Frames(300);
        StartLog = new List<string>(Log);
    }

    public static void Tap()
    {
        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Input.SetTouches(new Touch { fingerId = 0, position = centre, phase = TouchPhase.Began, tapCount = 1 });
        EngineLoop.Frame();
        Input.SetTouches(new Touch { fingerId = 0, position = centre, phase = TouchPhase.Ended, tapCount = 1 });
        EngineLoop.Frame();
    }

    // The cannon the player waits in, once the screen takes taps.
    public static ZSBoomAbstract Loaded()
    {
        PlayerController player = PlayerController.instance;
        bool ready = player != null && player.m_playerType == PlayerType.LOAD && ZSController.CanResponseScreenTouch;
        return ready ? player.CurrentCannonBase : null;
    }

    // Taps when a shot reaches the next cannon: a turning barrel near upright, a sliding cannon near the
    // middle, a fixed one at once; a self-firing one is left alone. Stops when `stop` holds.
    public static void PlayUntil(Func<bool> stop, int frames)
    {
        for (int i = 0; i < frames && !stop(); i++)
        {
            ZSBoomAbstract cannon = Loaded();
            if (cannon is BoomRotation ? Math.Abs(cannon.GetCurrentAngle()) < 4
                : cannon is BoomMove ? Math.Abs(((BoomMove)cannon).m_cannon.transform.localPosition.x) < 0.3f
                : cannon != null && !(cannon is BoomStaticAutoLaunch))
                Tap();
            else
                EngineLoop.Frame();
        }
    }

    public static GameObject Child(GameObject view, string name)
    {
        foreach (Transform t in view.GetComponentsInChildren<Transform>(true))
            if (t.name == name) return t.gameObject;
        return null;
    }

    public string Label(GameObject view, string name)
    {
        return view.GetComponentsInChildren<UILabel>(true).First(l => l.name == name).text;
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<StartedGame> { }

[Collection("Game")]
public class StartTests
{
    readonly StartedGame game;

    public StartTests(StartedGame game)
    {
        this.game = game;
    }

    [Fact]
    public void FirstStartLoadsTheHomeAndASecondStartIsNoFirstRun()
    {
        Assert.DoesNotContain(game.StartLog, l => l.StartsWith("Exception"));
        Assert.Equal("100%", game.Label(GameLauncher.instance.gameObject, "lblProgress"));
        GameObject home = GameLauncher.instance.mainUI;
        Assert.Equal(LocalDatabase.StarCount.ToString(), game.Label(home, "starNum"));
        Assert.Equal("Green Hills", game.Label(home, "Chapter_Desc"));

        Application.persistentDataPath = game.DataPath;
        Assert.True(LocalDatabase.IsFirstTimeRunGame);
        Assert.InRange(LocalDatabase.StarCount, 500, 599); // the 500-star grant, once, and what level 1 picked up
    }

    // The app put away and brought back, as the host's `pause` / `resume` send it.
    [Fact]
    public void PutAwayTheGameSavesTheChestTimerAndBackItReactivatesFacebook()
    {
        PlayerPrefs.DeleteKey("key_pause_t");
        int logged = game.Log.Count;
        EngineLoop.SendApplicationPause(true);
        Assert.True(PlayerPrefs.HasKey("key_pause_t")); // BoxManager's pause time
        Assert.DoesNotContain("Log: FB.ActivateApp", game.Log.Skip(logged));
        EngineLoop.SendApplicationPause(false);
        Assert.Contains("Log: FB.ActivateApp", game.Log.Skip(logged));
    }
}
