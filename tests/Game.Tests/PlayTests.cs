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

    [Fact]
    public void LevelOnePlayedCannonToCannonEndsSavedWithTheResult()
    {
        EnterLevelOne();
        StartedGame.PlayUntil(() => ModuleManager.GetGameController.m_gameType == GameType.ENDING, 3000);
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
        StartedGame.PlayUntil(() => StartedGame.Loaded() is BoomRotation, 3000);
        ZSBoomAbstract turning = StartedGame.Loaded();
        Assert.Equal("1_map1002", turning.transform.parent.name);
        // Under the slow buff the barrel turns slower but is drawn at the angle the shot is fired at.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.SlowTime);
        while (Math.Abs(turning.GetCurrentAngle()) < 30) EngineLoop.Frame();
        Assert.Equal((360 - turning.GetCurrentAngle()) % 360, turning.m_barrel.transform.rotation.eulerAngles.z, 2);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.SlowTime);
        StartedGame.Tap();
        EngineLoop.Frames(60);
        Assert.Equal(PlayerType.DEATH, PlayerController.instance.m_playerType);
        Assert.DoesNotContain(game.Log.Skip(logged), l => l.StartsWith("Exception"));
    }

    // The rocket's stay follows the finger; with no finger on the screen the frames play on.
    [Fact]
    public void TheRocketStayWithNoFingerOnTheScreenPlaysOn()
    {
        EnterLevelOne();
        int logged = game.Log.Count;
        GameHandlerEvent.isRocketStay = true;
        try { EngineLoop.Frames(10); }
        finally { GameHandlerEvent.isRocketStay = false; }
        Assert.DoesNotContain(game.Log.Skip(logged), l => l.StartsWith("Exception"));
    }

    [Fact]
    public void TheLevelEndHitTwiceEndsTheLevelOnce()
    {
        // The level end as the maps lay it out (1_map1004.layout), met by the player shot from level 1's
        // first cannon, then met again after the two came apart.
        for (int i = 0; i < 600 && StartedGame.Loaded() == null; i++) EngineLoop.Frame();
        StartedGame.Tap();
        var end = new GameObject("LevelEnding");
        end.AddComponent<BoxCollider>().size = new Vector3(7.2f, 1f, 2f);
        end.AddComponent<ObstacleLevelEnding>();
        Transform player = PlayerController.instance.transform;

        int endings = 0;
        EventDispatcher.EventHandler handler = data => endings++;
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_LevelEnding, handler);
        try
        {
            end.transform.position = player.position;
            EngineLoop.Frame();
            end.transform.position = player.position + new Vector3(20f, 0f, 0f);
            EngineLoop.Frame();
            end.transform.position = player.position;
            EngineLoop.Frame();
            Assert.Equal(1, endings);
        }
        finally
        {
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_LevelEnding, handler);
            UnityEngine.Object.DestroyImmediate(end);
        }
    }
}
