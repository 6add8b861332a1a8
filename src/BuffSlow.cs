/*
 * Slow-time buff: registration sets ZSController.speedMultiply to 0.3, puts the camera in slow
 * mode, spawns a particle effect under the main camera and broadcasts On_Refresh_SpeedSlow true.
 * The effect's particles fade out during the last half second. Cancellation sets the multiplier
 * back to 1, leaves camera slow mode, broadcasts false and returns the effect to its pool.
 */
using UnityEngine;

public class BuffSlow : BuffBase
{
    public BuffSlow()
        : base()
    {
    }

    private Transform Effect_SlowTime;
    private ParticleSystem particle_SlowTime;

    public override void Initialization(float mAdditionalTime)
    {
        buffType = BuffType.SlowTime;
        max_BuffTime = 10 + mAdditionalTime;
        // buffType and max_BuffTime are set before this call so the refresh broadcast in
        // RegisterBuff carries them.
        base.Initialization(mAdditionalTime);
        buffTime = max_BuffTime;
        buffIcon = "jineng_shuangbeijiangli";
        buffIcon_bg = "jineng_shuangbeijiangli_2";
        UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Use, "6");
    }



    TweenElement tweenElement;

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        ZSController.speedMultiply = 0.3f;
        ModuleManager.GetGameController.GetCameraController.SetSlow(true);
        Effect_SlowTime = PoolManager.instance.poolEffect.DoSpawnNew("Effect_SlowTime", Camera.main.transform, 0);
        particle_SlowTime = Effect_SlowTime.GetComponentInChildren<ParticleSystem>();
        // Starts at full alpha, so the fade below runs from 1.
        particle_SlowTime.startColor = Color.white;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_Refresh_SpeedSlow, true);
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/daoju_Slow_On", 1f);
    }

    public override void OnUpdateBuff()
    {
        base.OnUpdateBuff();
        if (buffTime <= 0.5f)
        {
            // Alpha drops by 2 per second, so starting from 1 it reaches about 0 over the final
            // 0.5 seconds.
            particle_SlowTime.startColor -= new Color(0, 0, 0, Time.deltaTime * 2);
        }
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        // Sets 1 outright instead of restoring an earlier saved value.
        ZSController.speedMultiply = 1;
        ModuleManager.GetGameController.GetCameraController.SetSlow(false);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_Refresh_SpeedSlow, false);
        PoolManager.instance.poolEffect.DoDeSpawn(Effect_SlowTime);
        ViewTools.PlayTweenElement_Once(tweenElement, Effect_SlowTime, TweentriggerType._selected, 0);
    }

    public override void DestroyLocal()
    {
        base.DestroyLocal();
    }
}
