using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    // A prop picked up (ObstacleGold) registers its buff on the player's BuffController: the double
    // score lasts its 10 s, a second pick-up restarts the time instead of adding a second buff, and
    // when the time is up the buff cancels itself and the score goes back to normal.
    [Fact]
    public void ABuffRunsItsTimeAndAPickUpDuringItRestartsTheTime()
    {
        ZS_DataSystemController data = ZS_Entity<ZS_DataSystemController>.GetEntity();
        if (data.GetDataModule<GameDataModule>(DataNames.GAME) == null)
            data.AddDataSystem(new GameDataModule());
        GameDataModule game = ModuleManager.GetGameDataModule();
        var shown = new List<int>();
        EventDispatcher.EventHandler handler = list => shown.Add(((List<BuffBase>)list).Count);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffRegisterUI, handler);
        var player = new GameObject("Player");
        BuffController buffs = BuffController.Building(player);
        try
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.doubleScore);
            Assert.True(game.IsDoubleScore);
            EngineLoop.Frames(300);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.doubleScore);
            EngineLoop.Frames(480);
            Assert.True(buffs.HaveBuff(BuffType.doubleScore));
            Assert.True(game.IsDoubleScore);
            EngineLoop.Frames(150);
            Assert.False(buffs.HaveBuff(BuffType.doubleScore));
            Assert.False(game.IsDoubleScore);
            Assert.NotEmpty(shown);
            Assert.All(shown, count => Assert.Equal(1, count)); // one buff, never two
        }
        finally
        {
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_BuffRegisterUI, handler);
            buffs.DestroyLocal();
            Object.DestroyImmediate(player);
        }
    }

    // The buff's time display (play_propItem) is told the buff as it is registered, with its type and time.
    [Fact]
    public void ADoubleGoldBuffAnnouncesItsTypeAndTime()
    {
        ZS_DataSystemController data = ZS_Entity<ZS_DataSystemController>.GetEntity();
        if (data.GetDataModule<GameDataModule>(DataNames.GAME) == null)
            data.AddDataSystem(new GameDataModule());
        BuffType type = BuffType.NON;
        float time = 0;
        EventDispatcher.EventHandler handler = buff => { type = ((BuffBase)buff).buffType; time = ((BuffBase)buff).max_BuffTime; };
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RefreshBuffTime, handler);
        var player = new GameObject("Player");
        BuffController buffs = BuffController.Building(player);
        try
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.doubleGold);
            Assert.Equal(BuffType.doubleGold, type);
            Assert.Equal(20f, time);
        }
        finally
        {
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_RefreshBuffTime, handler);
            buffs.DestroyLocal();
            Object.DestroyImmediate(player);
        }
    }

    // The Line buff from the loadout is cancelled with the others as a level ends (ZSController.OnCancleBuff),
    // also when no tap has yet set it listening and drawing its line.
    [Fact]
    public void TheLineBuffCancelledBeforeTheFirstTapIsRemoved()
    {
        var player = new GameObject("Player");
        BuffController buffs = BuffController.Building(player);
        try
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.Line);
            EngineLoop.Frames(10);
            Assert.False(BuffLine.BuffListen);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.Line);
            Assert.False(buffs.HaveBuff(BuffType.Line));
        }
        finally
        {
            buffs.DestroyLocal();
            Object.DestroyImmediate(player);
        }
    }
}
