/*
 * Sprint buff: when the player is not already sprinting, registration marks sprint in game data,
 * sends CombosReady, detaches the player from its parent and pauses cannons. Cancellation sends
 * CombosClose and unpauses cannons.
 */
using UnityEngine;

public class BuffSprint : BuffBase
{
    public BuffSprint()
        : base()
    {
    }

    public override void Initialization(float mAdditionalTime)
    {
        buffType = BuffType.sprint;
        propType = PropObstacleType.sprint;
        propProbability = 0.001f;
        max_BuffTime = 3 + mAdditionalTime;
        base.Initialization(mAdditionalTime);
        // Only single matches get the full time: an extra of 1 gives max_BuffTime 4, so buffTime
        // is 4 in SINGLE and 2 otherwise, while a later RefreshTime restores the full 4.
        buffTime = ModuleManager.GetGameController.m_mathchType == MatchType.SINGLE ? max_BuffTime : max_BuffTime / 2;
        buffIcon = "jineng_congchi";
        buffIcon_bg = "jineng_congchi_2";
        UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Use, "5");
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        // A second sprint while one is active therefore only repeats the refresh broadcast and
        // skips the detach and pause.
        if (!ModuleManager.GetGameDataModule().IsSpring)
        {
            ModuleManager.GetGameDataModule().SetIsSpring(true);
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_CHANNEL.IN_GAME, PlayerType.CombosReady));
            PlayerController.instance.transform.parent = null;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PauseCannon, true);
        }
    }

    protected override void CancellationBuff()
    {
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_CHANNEL.IN_GAME, PlayerType.CombosClose));
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PauseCannon, false);
        base.CancellationBuff();
    }
}
