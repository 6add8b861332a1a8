/*
 * Puffer obstacle that bursts when its own collider hits something, and kills the player on
 * contact. Awake attaches a PufferTriggerListen to the first collider, which raises
 * On_PufferDeathByWall with pufferIndex on each collision. Every puffer hears that event, but only
 * those with the matching index spawn a bubble-break effect, hide their first child and disable
 * tweens. OnEnable shows the first child again. A player collision goes through the spring, jump,
 * shield and NONE checks before the respawn screen, analytics and crash-over event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstaclePuffer : ObstacleBase
{
    private TweenElement tweens;
    /// <summary>
    /// Matched against the index carried by On_PufferDeathByWall; puffers sharing an index burst
    /// together.
    /// </summary>
    public int pufferIndex;
    /// <summary>
    /// Spawned burst effect, kept so DoDeSpawn can return it to the pool.
    /// </summary>
    Transform Effect_baozha;

    #region 基本生命周期

    /// <summary>
    /// 对象创建的时候调用
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        m_IsCanCrushed = false;
        // Removed again in OnDestroy so a destroyed puffer no longer receives burst events.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_PufferDeathByWall, OnDie);

        // Adds the listener only if the first collider lacks one, so a prefab that already carries
        // it keeps a single instance; with no colliders nothing raises burst events.
        if (m_colliders.Length > 0 && m_colliders[0].gameObject.GetComponent<PufferTriggerListen>() == null)
        {
            m_colliders[0].gameObject.AddComponent<PufferTriggerListen>();
            m_colliders[0].GetComponent<PufferTriggerListen>().ObstaclePuffer = this;
        }

    }

    /// <summary>
    /// 获取子类型
    /// 
    /// //默认0
    /// </summary>
    public override int GetSubType()
    {
        return 3;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_PufferDeathByWall, OnDie);
    }

    void OnDie(object mData)
    {
        // mData is the boxed int pufferIndex sent by PufferTriggerListen.
        if (pufferIndex == (int)mData)
        {
            // Spawned under the first child to take its place, then detached so that hiding that
            // child does not also hide the effect.
            Effect_baozha = PoolManager.instance.poolEffect.DoSpawn("Effect_BubbleBreaking", this.transform.GetChild(0));
            this.transform.GetChild(0).gameObject.SetActive(false);
            Effect_baozha.parent = null;
            // Returns the effect to the pool one second later.
            ZS_CorController.CoroutineInit(ZS_CoroutineType.EFFECTWAIT , DoDeSpawn());
            // GetComponentsInChildren skips inactive objects, so tweens under the first child,
            // hidden just above, are not collected here.
            UITweener[] mTween = GetComponentsInChildren<UITweener>();
            for (int i = 0; i < mTween.Length; i++)
            {
                mTween[i].enabled = false;
            }

        }
    }

    IEnumerator DoDeSpawn()
    {
        yield return new WaitForSeconds(1);
        PoolManager.instance.poolEffect.DoDeSpawn(Effect_baozha);
    }


    public override void OnEnable()
    {
        base.OnEnable();
        // Each enable restores the puffer's visible first child that OnDie hid.
        Init(false);
    }

    /// <summary>
    /// Every call shows the first child again, whatever isRespawn is.
    /// </summary>
    public void Init(bool isRespawn)
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public override string GetModelName()
    {
        return "ObstaclePuffer";
    }

    public override void OnCollisionRegister(Collision collision)
    {

        //护用火箭时--穿墙
        if (ModuleManager.GetGameDataModule().IsSpring)
        {
            // While IsSpring is on, the player breaks through: the puffer is hidden, the box
            // effect is spawned one unit lower on z under the same parent, and a breaking sound
            // plays.
            this.gameObject.SetActive(false);
            var obj = PoolManager.instance.poolEffect.DoSpawnNew(GetBoxEffect(), null, 2.0f).gameObject;
            obj.transform.position = this.gameObject.transform.position + new Vector3(0, 0, -1);
            obj.transform.parent = this.gameObject.transform.parent;
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound",0.3f);
            return;
        }
        if (PlayerController.instance.m_playerType == PlayerType.JumpEmission)
        {
            return;
        }
        //魔法盾抵挡
        if (ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).IsEquipShield == true)
        {
            // The shield absorbs the hit; the shield-crash refresh fires and no death is reported.
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShieldCrash, true);
            return;
        }
        // Cleared before the NONE check, so the reflex flag is reset even when no death follows.
        ReflexController.isReflexListen = false;

        if (PlayerController.instance.m_playerType == PlayerType.NONE)
        {
            return;
        }
        // Unlike the poison gas, the respawn screen is shown at once with the generic DEATH type.
        ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.ShowRespawn(PlayerType.DEATH);
        // The same analytics as the other obstacles: level deaths whenever a level is loaded, and
        // chapter and distance events only in Level matches.
        if (PlayerController.instance.currLevel != null)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Level_XXX_Dead.Replace("XXX", PlayerController.instance.currLevel.name), "1");

            if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Dead.Replace("XXX", ModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID.ToString()), "1");

                //关卡关卡-距离统计
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu,
                 ModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_1_" + PlayerController.instance.PlayerDistance());
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu,
                    ModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_1_" + PlayerController.instance.PlayerDistance());

                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu_wujindu,
               ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu_wujindu,
                    ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
            }

        }
        // Dispatched in the same call as the respawn screen, with no delay.
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(2, OverType.CRASH_OVER));
    }
    #endregion



}
