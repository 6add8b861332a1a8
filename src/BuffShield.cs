/*
 * Shield buff: registering it equips the shield and plays the on sound. Once fewer than three
 * seconds remain, it broadcasts e_ShieldBlinkActive true a single time, and a time refresh cancels
 * that warning with a false broadcast. Cancellation reports a shield crash if the shield is still
 * marked equipped, then unequips it and plays the off sound.
 */
using UnityEngine;

public class BuffShield : BuffBase
{
    /// <summary>
    /// True from the blink-on broadcast until the next refresh; it stops OnUpdateBuff from
    /// repeating the broadcast every frame.
    /// </summary>
    private bool isBlink;
    private float SaveTime;

    public BuffShield()
        : base()
    {
    }

    public override void Initialization(float mAdditionalTime)
    {
        base.Initialization(mAdditionalTime);
        buffType = BuffType.shield;
        propType = PropObstacleType.shiled;
        propProbability = 0.005f;
        max_BuffTime = 999999 + mAdditionalTime;
        buffTime = max_BuffTime;
        buffIcon = "jineng_hudun";
        buffIcon_bg = "jineng_hudun_2";
        UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Use, "3");
    }

    public override void OnUpdateBuff()
    {
        base.OnUpdateBuff();
        // Checked after the base countdown, so on the frame the time first falls under 3 the blink
        // starts.
        if (buffTime < 3 && !isBlink)
        {
            isBlink = true;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_ShieldBlinkActive, true);
        }
    }

    /// <summary>
    /// 刷新时间
    /// </summary>
    public override void RefreshTime()
    {
        base.RefreshTime();
        if (isBlink)
        {
            // Turns true into false, so the next time buffTime drops under 3 the blink broadcast
            // fires again.
            isBlink = !isBlink;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_ShieldBlinkActive, false);
        }
    }

    /// <summary>
    /// 注册该Buff的功能
    /// </summary>
    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        if (!ModuleManager.GetGameDataModule().IsEquipShield)
        {
            ModuleManager.GetGameDataModule().SetIsEquipShield(true);
        }
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/daoju_Shield_On", 1f);
    }

    /// <summary>
    /// 取消该Buff的功能
    /// </summary>
    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        // The crash refresh is sent only while the shield is still marked equipped; the flag is
        // then cleared either way.
        if (ModuleManager.GetGameDataModule().IsEquipShield)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShieldCrash, false);
        }
        ModuleManager.GetGameDataModule().SetIsEquipShield(false);
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/daoju_Shield_Off", 1f);
    }
}
