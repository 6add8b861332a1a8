/*
 * Runs a looping poison-gas hazard. After Init, YiledOpenEffect waits delayTime, then shows and
 * plays the child particle effect and turns on the collision object. YiledCloseEffect then waits
 * for the effect's duration plus one second, hides both, and starts YiledOpenEffect again, which
 * now waits loopTime; the two coroutines keep chaining each other this way. Collisions reach
 * OnCollisionRegister through the BoomOnTriggerController set up in Start. A fatal hit reports the
 * death, sends analytics and, half a second later, shows the respawn screen and dispatches the
 * crash-over event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 迷雾障碍
/// </summary>
public class ObstaclePoisonGas : ObstacleBase
{
    /// <summary>
    /// Seconds the gas stays off between the end of one active period and the next play; every
    /// cycle after the first waits this long.
    /// </summary>
    [Tooltip("播放间隔时间")]
    public float loopTime;
    /// <summary>
    /// Seconds before the first play after Init; only the first cycle waits this instead of
    /// loopTime.
    /// </summary>
    [Tooltip("延迟播放时间")]
    public float delayTime;

    /// <summary>
    /// Turned on while the gas plays so the player can be hit; if left empty, Start takes the
    /// direct child named collision.
    /// </summary>
    public GameObject colliderParent;
    /// <summary>
    /// Collider the collision callbacks are registered on; if left empty, Start takes the first
    /// BoxCollider among the children.
    /// </summary>
    public BoxCollider collider;
    /// <summary>
    /// Particle system on the first child, assigned in Init; both coroutines use it, so they must
    /// not start before Init has run.
    /// </summary>
    private ParticleSystem effect;
    public GameObject tween1Obj;
    public GameObject tween2Obj;
    /// <summary>
    /// Cleared by Init and set by OnEffectCollision when a particle hits an object whose name
    /// contains mainrole; once set, later particle hits return early.
    /// </summary>
    bool isTrigger = false;
    public override void Awake()
    {
        base.Awake();
        m_IsCanCrushed = false;
        // The int overload of Random.Range excludes the upper bound, so the suffix is 1 to 99 and
        // two copies can still get the same name.
        name = "ObstaclePoisonGas" + UnityEngine.Random.Range(1, 100);
    }

    protected override void Start()
    {
        base.Start();
        // Inspector assignments take priority; the lookups below only fill references that are
        // still empty.
        if (collider == null)
        {
            collider = transform.GetComponentInChildren<BoxCollider>();
        }
        if (colliderParent == null)
        {
            colliderParent = transform.Find("collision").gameObject;
        }
        // Sends collision callbacks from the collider's object to OnCollisionRegister, and trigger
        // callbacks to whatever the base class holds in m_callBackCollider.
        m_collisionRegister = BoomOnTriggerController.Instance(collider.gameObject);
        m_collisionRegister.CollisionEnterBack = this.OnCollisionRegister;
        m_collisionRegister.TriggerEnterBack = m_callBackCollider;
        // Particle hits arrive through this event, which ParticleCollisionEvent raises with the
        // object the particles struck.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RoleDeathByPoisonGas, OnEffectCollision);
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public void Init()
    {
        isTrigger = false;
        // With no child there is no effect to play, so the cycle is never started.
        if (transform.childCount > 0)
        {
            effect = transform.GetChild(0).GetComponent<ParticleSystem>();
            StartCoroutine(YiledOpenEffect(true));
        }
    }

    IEnumerator YiledCloseEffect()
    {
        // For example, a 2 second effect keeps the gas active for 3 seconds before it is hidden.
        yield return new WaitForSeconds(effect.duration + 1.0f);
        effect.gameObject.SetActive(false);
        colliderParent.SetActive(false);
        // Starts the off period; when it ends, the gas plays again.
        StartCoroutine(YiledOpenEffect());
    }

    IEnumerator YiledOpenEffect(bool isFirst = false)
    {
        if (isFirst)
        {
            yield return new WaitForSeconds(delayTime);
        }
        else
        {
            yield return new WaitForSeconds(loopTime);
        }
        // The collision object is switched off and then back on by OpenCollider within this same
        // frame, before the coroutine yields again.
        colliderParent.SetActive(false);
        effect.gameObject.SetActive(true);
        effect.Play();
        // Schedules the end of this active period before the collider is enabled.
        StartCoroutine(YiledCloseEffect());
        OpenCollider();
    }

    private void OpenCollider()
    {
        colliderParent.SetActive(true);
    }

    /// <summary>
    /// 获取子类型
    /// 
    /// //默认0
    /// </summary>
    public override int GetSubType()
    {
        return 4;
    }

    public override string GetModelName()
    {
        return "ObstaclePoisonGas";
    }

    /// <summary>
    /// Checks run in order, and the first that matches ends the method: IsSpring passes through,
    /// JumpEmission ignores the gas, and a shield absorbs it.
    /// </summary>
    public override void OnCollisionRegister(Collision collision)
    {
        //护用火箭时--穿墙
        if (ModuleManager.GetGameDataModule().IsSpring)
        {
            return;
        }
        if (PlayerController.instance.m_playerType == PlayerType.JumpEmission)
        {
            return;
        }

        if (ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).IsEquipShield == true)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShieldCrash, true);
            return;
        }
        // Cleared before the NONE check, so the reflex flag is reset even when no death follows.
        ReflexController.isReflexListen = false;

        if (PlayerController.instance.m_playerType == PlayerType.NONE)
        {
            return;
        }
        // The death is reported at once with the poison-gas type, but the respawn screen waits for
        // YiledRoleDeath.
        ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.OnRoleDeath(PlayerType.Death_By_PoisonGas);
        // Analytics are sent only when a level is loaded, and chapter and distance events only in
        // Level matches; a chapter level ID of 12 and a distance of 340 give 12_1_340.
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

        StartCoroutine(YiledRoleDeath());
    }

    void OnEffectCollision(object mData)
    {
        if (isTrigger)
        {
            return;
        }
        // The payload is the GameObject that ParticleCollisionEvent passes on.
        var gObj = (GameObject)mData;
        if (gObj.name.IndexOf("mainrole") > -1)
        {
            isTrigger = true;

        }
    }

    IEnumerator YiledRoleDeath()
    {
        // After 0.5 s, shows the respawn screen for a poison-gas death, then dispatches the
        // crash-over event.
        yield return new WaitForSeconds(0.5f);
        ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.ShowRespawn(PlayerType.Death_By_PoisonGas);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(2, OverType.CRASH_OVER));
    }
}
