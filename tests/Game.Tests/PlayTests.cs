using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Level 1 played (J5) in the started game as a player would: entered through On_EnterChapterLvl, the
// screen tapped while the player sits in a cannon and the barrel points at the next one.
[Collection("Game")]
public class PlayTests
{
    readonly StartedGame game;

    public PlayTests(StartedGame game)
    {
        this.game = game;
    }

    static void EnterLevelOne()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, "1|1");
        EngineLoop.Frames(10);
        Assert.Equal("Fristcannon", PlayerController.instance.CurrentCannonBase.name);
        for (int i = 0; i < 600 && StartedGame.Loaded() == null; i++) EngineLoop.Frame();
    }

    // Taps when a shot reaches the next cannon: a turning barrel near upright, a sliding cannon near the
    // middle, a fixed one at once; a self-firing one is left alone. Stops when `stop` holds.
    static void PlayUntil(Func<bool> stop)
    {
        for (int i = 0; i < 3000 && !stop(); i++)
        {
            ZSBoomAbstract cannon = StartedGame.Loaded();
            if (cannon is BoomRotation ? Math.Abs(cannon.GetCurrentAngle()) < 4
                : cannon is BoomMove ? Math.Abs(((BoomMove)cannon).m_cannon.transform.localPosition.x) < 0.3f
                : cannon != null && !(cannon is BoomStaticAutoLaunch))
                StartedGame.Tap();
            else
                EngineLoop.Frame();
        }
    }

    [Fact]
    public void LevelOnePlayedCannonToCannonEndsSavedWithTheResult()
    {
        EnterLevelOne();
        PlayUntil(() => ModuleManager.GetGameController.m_gameType == GameType.ENDING);
        Assert.Equal(GameType.ENDING, ModuleManager.GetGameController.m_gameType);
        Assert.True(ModuleManager.GetGameDataModule().AllCount > 15);
        Assert.True(PlayerPrefs.HasKey("Chapter_ID_1") && PlayerPrefs.HasKey("Chapter_ID_1_Data"));
        EngineLoop.Frames(120);
        Assert.True(GameLauncher.instance.GameResultUI.activeSelf);
    }

    [Fact]
    public void AShotFromTheTurningCannonAwayFromTheNextOneEndsInADeath()
    {
        EnterLevelOne();
        int logged = game.Log.Count;
        PlayUntil(() => StartedGame.Loaded() is BoomRotation);
        ZSBoomAbstract turning = StartedGame.Loaded();
        Assert.Equal("1_map1002", turning.transform.parent.name);
        while (Math.Abs(turning.GetCurrentAngle()) < 30) EngineLoop.Frame();
        StartedGame.Tap();
        EngineLoop.Frames(60);
        Assert.Equal(PlayerType.DEATH, PlayerController.instance.m_playerType);
        Assert.DoesNotContain(game.Log.Skip(logged), l => l.StartsWith("Exception"));
    }
}
