/*
 * Short jump buff: registering it sends a JumpEmission event on the in-game channel and plays the
 * jump sound, and its two-second timer counts down without ever announcing its end.
 */
using UnityEngine;

public class BuffJump : BuffBase
{
    public BuffJump()
        : base()
    {
    }

    public override void Initialization(float mAdditionalTime)
    {
        buffType = BuffType.JumpCannon1;
        max_BuffTime = 2;
        base.Initialization(mAdditionalTime);
        buffTime = max_BuffTime;
        buffIcon = "jineng_shuangbeijiangli";
        buffIcon_bg = "jineng_shuangbeijiangli_2";
        // Set after registration, so OnUpdateBuff only counts buffTime down and never broadcasts
        // e_BuffCancellation for this buff.
        isSendBuffEvent = false;
        UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Use, "4");
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_CHANNEL.IN_GAME, PlayerType.JumpEmission));
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/daoju_Jump", 1f);
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
    }
}
