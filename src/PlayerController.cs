/*
 * Runs the one player character. Building creates it as a static instance, and SwitchType then
 * moves it between states. Each frame, motion comes from whichever routine sits in m_onUpdate:
 * emission, reflection, jump, combos, rocket or the shield knock-back. Input arrives as
 * EventDispatcher handlers, which RegisterEvent adds and CancellationEvent removes; the class
 * sends camera, joystick, buff and cannon events back out. Landing (LOAD) parents the character to
 * a cannon barrel and clears flight state, while launching unparents it and starts upward
 * movement. Every flight routine raises the stored best distance, measured as height above
 * m_startClamp plus the controller's saved distance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using KEngine;

/// <summary>
/// Player controller.玩家控制
/// </summary>
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Holds the latest controller made by Building. Building first destroys the previous
    /// controller through DestroyLocal, so at most one registered controller is kept.
    /// </summary>
    public static PlayerController instance = null;
    /// <summary>
    /// Units per adjusted second. Used by straight emission, reflection and the rocket's flight
    /// back to a cannon.
    /// </summary>
    public float m_emissionSpeed = 20f;
    private static Vector3 ballMoveVector;
    //人物的动画
    private Animator m_aniamtor = null;
    public Animator GetAniamtor { get { return m_aniamtor; } }

    /// <summary>
    /// Animator on the "role" child, separate from m_aniamtor on "role/mainrole". Shield effects
    /// are parented to its transform and jump clips are played on it.
    /// </summary>
    private Animator m_roleAnimator;

    public bool isActiveReflex = true;//是否开始激活反射传送带
    public bool isReflecting = false;

    /// <summary>
    /// Set once per jump when the character comes within 1.5 units of the next cannon, so the
    /// landing clip plays a single time.
    /// </summary>
    public bool isJumped = false;
    /// <summary>
    /// True from DoJumpEmission until the next LOAD. While it is set, SwitchType holds back its
    /// On_RefreshRoleInCannon broadcast, and LOAD runs the jump cleanup and sends that broadcast
    /// itself.
    /// </summary>
    private bool isJumpSucess = false;
    public bool isJumping = false;
    /// <summary>
    /// Seconds OnReflex waits before reflection movement resumes; also the countdown start for
    /// OnIntervalTime.
    /// </summary>
    private float intervalTime = 0.06f;

    /// <summary>
    /// Set by CombosReady and cleared ten frames after the next LOAD. While it is true,
    /// IsCanEmission returns false.
    /// </summary>
    public bool isLevelSprint = false;

    Material roleMaterial;
    /// <summary>
    /// Two fixed tints written to the role material's _Color and _SColor when the character dies by
    /// poison gas.
    /// </summary>
    Color deathColor = new Color(65f / 255f, 88f / 255f, 0f, 1);
    Color deathColor1 = new Color(13f / 255f, 66f / 255f, 0f, 1);
    //是否暂停
    private bool isPause = false;

    /// <summary>
    /// Three pooled shield stages. Start plays for half a second after the shield is equipped, Loop
    /// replaces it while the shield stays on, and End plays on a break and is despawned half a
    /// second later by YieldToEnd.
    /// </summary>
    [SerializeField]
    private Transform effect_Shield_Start;
    [SerializeField]
    private Transform effect_Shield_Loop;
    [SerializeField]
    private Transform effect_Shield_End;
    /// <summary>
    /// Diagonal set in DoShowCrashShield that points toward x = 0. It is (1,1,0) when the character
    /// is left of zero, else (-1,1,0).
    /// </summary>
    Vector3 effect_direction;
    /// <summary>
    /// Gate for Refresh_ShieldCrash. Refresh_ArriveCannon sets it, and it is cleared while a crash
    /// is handled. After a break it is set again; after a knock-back start it stays false until the
    /// next cannon arrival.
    /// </summary>
    bool canShield = false;

    /// <summary>
    /// Target that OnUpdateEmissionBack moves toward: the first child of the cannon being left, or
    /// a cannon found in the scene when this is null.
    /// </summary>
    public Transform currMoveTowards;
    /// <summary>
    /// Cannon sent with ARRIVEGOCANNON and REFRESHLAST when the knock-back reaches its target.
    /// </summary>
    private ZSBoomAbstract m_BeforeCannonBase;

    /// <summary>
    /// True while a shield knock-back is running. Cleared on arrival at a cannon or when the shield
    /// breaks.
    /// </summary>
    public bool isShieldActive;

    /// <summary>
    /// Switches off the effects this character may carry. It also unparents the stars-boom effect,
    /// because children are destroyed together with their parent.
    /// </summary>
    private void OnDestroy()
    {
        // Effect_Role is switched off here only in the shrinking state.
        if (m_playerType == PlayerType.EMISSIONSmall)
        {
            EffectController.Builder().ActiveEffect("Effect_Role", false, this.m_hitpoint.transform.position, this.transform.rotation, this.transform); //关闭 | 清除
        }
        // Only detaches when an effect object came back from the call.
        GameObject effStarsBoom = EffectController.Builder().ActiveEffect("Effect_StarsBoom", false);
        if (effStarsBoom)
        {
            effStarsBoom.transform.parent = null;
        }
    }

    /// <summary>
    /// On arrival at a cannon, re-arms crash handling. If a knock-back was active, it also uses up
    /// the shield: the equip flag is cleared, the shield buff is cancelled and movement stops.
    /// </summary>
    private void Refresh_ArriveCannon(object mValue)
    {
        canShield = true;
        //到达炮台隐藏护盾
        if (isShieldActive)
        {
            isShieldActive = false;
            ModuleManager.GetGameDataModule().SetIsEquipShield(false);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.shield);
            // Stops OnUpdateEmissionBack so the character does not keep moving once it is at the
            // cannon.
            m_onUpdate = null;
        }
    }

    /// <summary>
    /// Shows or hides the "xiaoshi" child of the loop effect from a boolean payload. The cast
    /// throws if the payload is not a bool.
    /// </summary>
    private void e_ShieldBlinkActive(object mValue)
    {
        bool isActive = (bool)mValue;

        if (effect_Shield_Loop != null)
        {
            effect_Shield_Loop.Find("xiaoshi").gameObject.SetActive(isActive);
        }
    }

    /// <summary>
    /// Equipping despawns any earlier start effect before spawning a new one, so only one is
    /// tracked, and then schedules the swap to the loop stage. Unequipping despawns both the start
    /// and loop effects.
    /// </summary>
    private void Refresh_IsEquipShield(object mValue)
    {
        bool flag = (bool)mValue;

        if (flag)
        {
            //待机播放前摇
            if (effect_Shield_Start != null)
            {
                PoolManager.instance.poolEffect.Despwan(effect_Shield_Start);
                effect_Shield_Start = null;
            }
            effect_Shield_Start = PoolManager.instance.poolEffect.DoSpawn("Effect_Shield04", m_roleAnimator.transform);
            // YieldToLoop checks the equip flag again half a second later, so an unequip within
            // that window leaves no loop effect.
            StartCoroutine(YieldToLoop());
        }
        else
        {
            if (effect_Shield_Start != null)
            {
                PoolManager.instance.poolEffect.Despwan(effect_Shield_Start);
                effect_Shield_Start = null;
            }
            if (effect_Shield_Loop != null)
            {
                effect_Shield_Loop.Find("xiaoshi").gameObject.SetActive(false);
                PoolManager.instance.poolEffect.DoDeSpawn(effect_Shield_Loop);
            }
            effect_Shield_Loop = null;
        }
    }


    /// <summary>
    /// Despawns the break effect half a second after it started. If effect_Shield_End was already
    /// cleared or replaced, the null check or the newer reference decides what gets despawned.
    /// </summary>
    IEnumerator YieldToEnd()
    {
        yield return new WaitForSeconds(.5f);
        if (effect_Shield_End != null)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(effect_Shield_End);
            effect_Shield_End = null;
        }
    }

    /// <summary>
    /// After half a second, if the shield is still equipped, spawns and initialises the loop effect
    /// on the role animator and clears the effect update hook. Otherwise it tears down the start
    /// effect.
    /// </summary>
    IEnumerator YieldToLoop()
    {
        yield return new WaitForSeconds(.5f);
        if (ModuleManager.GetGameDataModule().IsEquipShield)
        {
            m_onEffectUpdate = null;
            effect_Shield_Loop = PoolManager.instance.poolEffect.DoSpawn("Effect_Shield05", m_roleAnimator.transform);
            effect_Shield_Loop.GetComponent<Effect_Shield>().Init();
        }
        else
        {
            if (effect_Shield_Start != null)
            {
                PoolManager.instance.poolEffect.Despwan(effect_Shield_Start);
                effect_Shield_Start = null;
            }
        }
    }

    /// <summary>
    /// Acts only when canShield is set. A false payload means the shield breaks: the loop is
    /// removed, a detached break effect is spawned and later despawned, and the gate reopens. A
    /// true payload while in EMISSION starts the knock-back, and the gate stays closed until
    /// Refresh_ArriveCannon.
    /// </summary>
    private void Refresh_ShieldCrash(object mValue)
    {
        bool flag = (bool)mValue;
        if (canShield)
        {
            canShield = false;
            if (flag == false)
            {
                if (effect_Shield_Loop != null)
                {
                    effect_Shield_Loop.Find("xiaoshi").gameObject.SetActive(false);
                    PoolManager.instance.poolEffect.DoDeSpawn(effect_Shield_Loop);
                }
                effect_Shield_Loop = null;
                effect_Shield_End = PoolManager.instance.poolEffect.DoSpawn("Effect_Shield06", m_roleAnimator.transform);
                // Unparented so the break effect stays where it spawned while the character moves
                // on.
                effect_Shield_End.parent = null;

                // StartCoroutine needs an active object. When the character is inactive the timed
                // despawn is skipped, and the break effect is despawned only by the next
                // DoShowCrashShield.
                if (gameObject && gameObject.active)
                {
                    StartCoroutine(YieldToEnd());
                }

                canShield = true;
                if (isShieldActive)
                {
                    isShieldActive = false;
                }
            }
            else
            {
                if (flag && m_playerType == PlayerType.EMISSION)
                {
                    DoShowCrashShield();
                }
            }
        }
    }

    /// <summary>
    /// Fallback cannon for the knock-back. OnUpdateEmissionBack uses it when no cannon can be found
    /// in the scene, then clears it.
    /// </summary>
    ZSBoomAbstract switchTriggerSafeCannon;
    /// <summary>
    /// Starts a shield knock-back and works out which cannon to return to. It plays the scale and
    /// rotation tweens and the break effect, sends the loop effect off diagonally after 0.1 s and
    /// shakes the camera for 0.15 s. After that, if the character is still in EMISSION,
    /// OnUpdateEmissionBack takes over movement.
    /// </summary>
    private void DoShowCrashShield(ZSBoomAbstract safeCannon = null)
    {
        m_onUpdate = null;
        if (safeCannon == null)
        {
            safeCannon = m_lastCurrentCB;
        }
        // The safe cannon fills in only when no current cannon is set; an existing current cannon
        // wins over it.
        if (m_currentCannonBase == null)
        {
            m_currentCannonBase = safeCannon;
        }
        switchTriggerSafeCannon = safeCannon;

        // A missing or inactive cannon leaves currMoveTowards null, so OnUpdateEmissionBack
        // searches the scene for a target instead.
        if (m_currentCannonBase != null && m_currentCannonBase.gameObject.active)
        {
            m_currentCannonBase.SwitchBoomType(BoomType.EMPTY_TYPE);
            currMoveTowards = m_currentCannonBase.transform.GetChild(0);
            m_BeforeCannonBase = m_currentCannonBase;
        }
        else
        {
            currMoveTowards = null;
        }
        // Cleared so the character counts as out of any cannon during the knock-back.
        m_currentCannonBase = null;

        isShieldActive = true;
        TweenScale m_tweenscale = GetComponent<TweenScale>();
        m_tweenscale.ResetToBeginning();
        m_tweenscale.Play();
        TweenRotation m_trotation = GetComponent<TweenRotation>();
        m_trotation.ResetToBeginning();
        m_trotation.Play();
        // Despawns any earlier break effect first, so effect_Shield_End tracks only one instance.
        if (effect_Shield_End != null)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(effect_Shield_End);
            effect_Shield_End = null;
        }
        effect_Shield_End = PoolManager.instance.poolEffect.DoSpawn("Effect_Shield06", m_roleAnimator.transform);
        effect_Shield_End.parent = null;
        StartCoroutine(YieldToEnd());

        //发射过快,间隔.1秒
        m_onUpdate = null;
        effect_direction = Vector3.zero;

        // Example: at x = -2 the direction is (1,1,0), up and toward zero. At x = 0 or more it is
        // (-1,1,0).
        if (this.transform.position.x < 0)
        {
            effect_direction = new Vector3(1, 1, 0);
        }
        else
        {
            effect_direction = new Vector3(-1, 1, 0);
        }
        // After 0.1 s the loop effect is detached and given the character and direction. The truth
        // test skips this if the loop effect has gone by then.
        KAsync.Start().WaitForSeconds(0.1f).Then(() =>
        {
            //防止被销毁
            if (effect_Shield_Loop)
            {
                effect_Shield_Loop.parent = null;
                effect_Shield_Loop.GetComponent<Effect_Shield>().SetEffect(this.transform, effect_direction);
            }
        });

        // Timeline: shake now. At 0.15 s, follow the player again and start the back-movement.
        // Three seconds after that, clear any effect update.
        KAsync.Start(() =>
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.SHAKEFree));
        }).WaitForSeconds(0.15f).Then(() =>
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.LOOKPLAYER));

            // If the state changed during the shake, the knock-back movement is not started.
            if (m_playerType == PlayerType.EMISSION)
            {
                m_onUpdate = OnUpdateEmissionBack;
            }
        }).WaitForSeconds(3).Then(() =>
        {
            if (m_onEffectUpdate != null)
            {
                m_onEffectUpdate = null;
            }
        });
    }

    /// <summary>
    /// Per-frame knock-back movement toward currMoveTowards. Speed scales with the remaining
    /// distance, and the best distance is recorded on the way. On exact arrival it reports the
    /// cannon, ends reflecting and re-enables reflex listening.
    /// </summary>
    void OnUpdateEmissionBack()
    {
        if (currMoveTowards == null)
        {
            // The chained lookup throws as soon as any link is missing (no MapElement, no cannon
            // or no child). The catch then falls back to the safe cannon remembered by
            // DoShowCrashShield.
            try
            {
                currMoveTowards = GetGameState.GetGameController.GetSceneController.transform.GetComponentInChildren<MapElement>().GetComponentInChildren<ZSBoomAbstract>().transform.GetChild(0);
            }
            catch (Exception)
            {
                //中断转移到前一个炮台  
                switchTriggerSafeCannon.SwitchBoomType(BoomType.EMPTY_TYPE);
                currMoveTowards = switchTriggerSafeCannon.transform.GetChild(0);
                m_BeforeCannonBase = switchTriggerSafeCannon;

                switchTriggerSafeCannon = null;
            }
        }
        // Speed is four times the distance, clamped to 5..25 units per second. At 1 unit away it
        // is 5, at 3 units 12, and at 10 units 25, so the approach slows near the target but keeps
        // at least 5.
        float distn = Mathf.Clamp(Vector3.Distance(transform.position,currMoveTowards.position)*4, 5,25);
        transform.position = Vector3.MoveTowards(transform.position, currMoveTowards.position, distn * Time.deltaTime);
        #region 计算距离
        // Height gained above the start barrel plus the saved distance. The stored value is
        // written only when it is larger.
        m_distance = this.transform.position.y - m_startClamp + GetGameState.GetGameController.saveDistance;
        if (m_distance > m_gameDataModule.Distance)
        {
            m_gameDataModule.Distance = m_distance;
        }
        #endregion
        // MoveTowards lands exactly on the target once the step covers the gap, so an exact-zero
        // test is enough to detect arrival.
        if (Vector3.Distance(transform.position, currMoveTowards.position) == 0)
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.ARRIVEGOCANNON, m_BeforeCannonBase));
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.REFRESHLAST, m_BeforeCannonBase));
            this.isReflecting = false;

            ReflexController.isReflexListen = true;
        }
    }

    /// <summary>
    /// Pausing saves the collider state and pauses the current cannon. Resuming restores that
    /// collider state and, when seated, the animator speed, the cannon and the idle clip. The saved
    /// state matters because Update flips the colliders every 0.2 s while paused.
    /// </summary>
    private void e_PausePlayer(object mValue)
    {
        isPause = (bool)mValue;

        if (isPause)
        {
            // Reads only the first collider as the saved value. On resume, SetCollidersEnabled
            // gives every collider that same value.
            colliderEnable = m_colliders[0].enabled;

            if (m_currentCannonBase != null)
            {
                m_currentCannonBase.PauseClearBomb();
            }
        }
        else
        {
            SetCollidersEnabled(colliderEnable);

            // Animator speed and the idle clip are restored only when a current cannon exists.
            if (m_currentCannonBase != null)
            {
                if (m_aniamtor != null)
                {
                    m_aniamtor.speed = m_animatorSpeed;
                }
                m_currentCannonBase.PauseReturn();
                PlayAniamtion("idle");
            }
        }
    }

    #region 事件
    /// <summary>
    /// Mirrors the heading off a horizontal boundary by negating the z angle, so 30° becomes -30°.
    /// </summary>
    private void e_OnBoundary_H(object mValue)
    {
        Vector3 tempPo = Camera.main.transform.position - this.transform.position;
        this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x, this.transform.localEulerAngles.y, -1 * this.transform.localEulerAngles.z);
    }

    /// <summary>
    /// Mirrors the heading off a vertical boundary: z becomes 180 - z, so 30° turns into 150°.
    /// </summary>
    private void e_OnBoundary_V(object mValue)
    {
        this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x, this.transform.localEulerAngles.y, 180 - this.transform.localEulerAngles.z);
    }

    #endregion

    public void SetCurrCannonNull()
    {
        m_currentCannonBase = null;
    }
    public ZSBoomAbstract CurrentCannonBase { get { return m_currentCannonBase; } }



    #region 数据区
    public int m_currentCannonID;          //身处的炮台ID
    public int m_currentElementName;       //身处的第几段Mapelement数

    [SerializeField]
    private ZSBoomAbstract m_currentCannonBase;      //角色目前所在的炮台基类
    /// <summary>
    /// Set by SetArriveReflex from the cannon being left. DoShowCrashShield falls back to it when
    /// no safe cannon is passed.
    /// </summary>
    private ZSBoomAbstract m_lastCurrentCB;      //火箭起始炮台

    /// <summary>
    /// Cannon a jump started from; JumpReset is called on it at the next LOAD.
    /// </summary>
    private ZSBoomAbstract m_jumpCannonBase;      //弹跳起始炮台
    private ZSBoomAbstract m_NextCannonBase;      //弹跳下一炮台
    private Transform m_NextCannonTransform;      //弹跳下一炮台

    private GameDataModule m_gameDataModule;
    public PlayerType m_playerType = PlayerType.EMISSION;//当前状态

    /// <summary>
    /// Y of the starting barrel, set in Start. All distance values are measured from it, and it
    /// stays 0 when there was no barrel.
    /// </summary>
    private float m_startClamp = 0f;          //起始距离
    private GameObject m_emissionEffect;    //多发炮弹制造的效果

    /// <summary>
    /// Animator speed captured in Start. It is restored on each state switch and on resume, undoing
    /// OnBomb.
    /// </summary>
    private float m_animatorSpeed;

    private GameObject eff_jump1;
    private GameObject eff_jump2;
    public bool isCanJumpNext;
    private float m_distance;
    [SerializeField]
    private float combos_speed;
    private Vector3 Pos_CloseCombos_Move;
    /// <summary>
    /// Last horizontal rocket drag direction: 1 for right, -1 for left. Reversing direction zeroes
    /// the first step.
    /// </summary>
    private int lastPoint;
    private ZSBoomAbstract cannon;
    private Vector3 ReflexNormol;
    private Vector3 emissionPosition;
    /// <summary>
    /// Y at death; PlayerDistance converts it to level meters.
    /// </summary>
    private float deathPostion_y;
    private Vector3 lastPlayerUp;
    private Vector3 previousEmsPos;
    #endregion

    #region 参数区
    public GameObject m_hitpoint = null;
    /// <summary>
    /// Next Time.time at which the paused blink flips the colliders.
    /// </summary>
    private float ptime;
    #endregion

    public Transform currLevel;                    //当前节点Level
    private ObstacleReflex currObsReflex;          //当前反射类

    #region 碰撞区
    private BoomOnTriggerListener m_collisionListen;
    /// <summary>
    /// Every child collider, cached in Start for the bulk enable and disable calls.
    /// </summary>
    private Collider[] m_colliders;
    private BoxCollider m_collider;
    /// <summary>
    /// Original size of the root BoxCollider, so SetCollidersLarger(false) can restore it.
    /// </summary>
    private Vector3 m_colliderScale;
    /// <summary>
    /// Collider state saved on pause and restored on resume.
    /// </summary>
    private bool colliderEnable;
    private Renderer[] m_renderers;
    /// <summary>
    /// Current on/off value of the paused blink.
    /// </summary>
    private bool m_colliderEnable;
    #endregion

    #region 数据构建区
    /// <summary>
    /// 数据更新
    /// </summary>
    private delegate void OnUpdate();
    /// <summary>
    /// Movement routine that Update runs each unpaused frame. Each state installs its own routine
    /// or sets this to null to stop moving.
    /// </summary>
    private OnUpdate m_onUpdate = null;
    /// <summary>
    /// Second per-frame hook for effects; the code here only ever clears it.
    /// </summary>
    private OnUpdate m_onEffectUpdate = null;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="cannonBase">Cannon base.炮台</param>
    public static PlayerController Building(ZSBoomAbstract cannonBase, int selectRoleId)
    {
        // Replaces any previous player: the old one unregisters and is destroyed. A fresh role
        // prefab is then instantiated, given this component, registered for events and assigned
        // cannonBase. Unity's Start later finishes setup and seats it.
        if (instance != null)
        {
            instance.DestroyLocal();
        }
        GameHandlerEvent.isRocketStay = false;

        // Records the chosen role id and reads its gift row; the prefab name below does not depend
        // on selectRoleId.
        GameDataModule gameDataModule = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        gameDataModule.LastPlayRoleId = selectRoleId;
        LocalModels.Bean.Gift_Sheet1 giftData = gameDataModule.GetGiftDataById(selectRoleId);


        string prefabName = "GameRolePrefab9";
        GameObject player = (GameObject)GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/GamePre/GameRole/" + prefabName));

        PlayerController playerController = player.AddComponent<PlayerController>();
        instance = playerController;
        // Registering here, before Start runs, also applies the current shield-equip state right
        // away.
        playerController.RegisterEvent();
        playerController.m_currentCannonBase = cannonBase;
        playerController.main_trail = playerController.transform.Find("Trail").gameObject;
        playerController.main_Rocket = playerController.transform.Find("Rocket").gameObject;
        playerController.roleMaterial = playerController.transform.GetComponentInChildren<SkinnedMeshRenderer>().material;
        // The rocket model starts hidden. It is shown for a rocket respawn and the rocket states.
        ViewTools.setGameObjectActive(playerController.main_Rocket, false);

        // Reuses a ReflexController already on the prefab or adds one. Update calls it every
        // frame, so it has to be set.
        ReflexController reflexScript = instance.gameObject.GetComponent<ReflexController>();
        if (reflexScript == null)
        {
            instance.reflexScriptControll = instance.gameObject.AddComponent<ReflexController>();
        }
        else
        {
            instance.reflexScriptControll = reflexScript;
        }

        return playerController;
    }

    //将监听事件在unity中进行注册  
    public void RegisterEvent()
    {
        // Each listener added here has a matching removal in CancellationEvent, which DestroyLocal
        // calls. A listener added without its removal would stay registered after the character is
        // destroyed.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_IsEquipShield, Refresh_IsEquipShield);
        // Applies the current equip state immediately instead of waiting for the next event.
        Refresh_IsEquipShield(ModuleManager.GetGameDataModule().IsEquipShield);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_ShieldCrash, Refresh_ShieldCrash);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_ArriveCannon, Refresh_ArriveCannon);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_ShieldBlinkActive, e_ShieldBlinkActive);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_PausePlayer, e_PausePlayer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OnBoundary_H, e_OnBoundary_H);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OnBoundary_V, e_OnBoundary_V);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RoleTriggerSwitch, OnRoleTriggerSwitch);
    }
    //将监听事件移除  
    private void CancellationEvent()
    {
        // Removes exactly the listeners RegisterEvent adds, one for one.
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_IsEquipShield, Refresh_IsEquipShield);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_ShieldCrash, Refresh_ShieldCrash);

        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_ArriveCannon, Refresh_ArriveCannon);

        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_ShieldBlinkActive, e_ShieldBlinkActive);

        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_PausePlayer, e_PausePlayer);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_OnBoundary_H, e_OnBoundary_H);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_OnBoundary_V, e_OnBoundary_V);

        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_RoleTriggerSwitch, OnRoleTriggerSwitch);
    }

    /// <summary>
    /// Looked up on each access rather than cached.
    /// </summary>
    public GameState GetGameState
    {
        get { return ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME); }
    }
    #endregion

    /// <summary>
    /// 延迟开启教学
    /// </summary>
    /// <returns></returns>
    IEnumerator YieldStartTutorial()
    {
        // Waits 0.3 s, fills the tutorial item data, then starts the tutorial. The joystick,
        // disabled by the LOAD branch that scheduled this, comes back in the tutorial's completion
        // callback.
        yield return new WaitForSeconds(0.3f);
        ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).SetTutorialItemData();
        TutorialManager.instance.getTutorialView().StartTutorial(() =>
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.GAME_JOYSTICKENABLE, true));
        });
    }

    #region 生命周期函数
    /// <summary>
    /// Static flag set by OnRoleTriggerSwitch; this class does not clear it.
    /// </summary>
    public static bool isSwitchTriggerInvincible;

    // Use this for initialization
    private void Start()
    {
        // Runs after Building. Caches the data module, collision hooks, animators, colliders and
        // renderers, then either resumes a rocket respawn at the saved point or seats the
        // character in its starting cannon.
        m_gameDataModule = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        //获取碰撞  
        //PS:核心碰撞位于Body下，与脚本相同  
        m_collisionListen = BoomOnTriggerListener.Builder(gameObject);
        // Collisions and triggers on the character are forwarded to the hit object's
        // BoomOnTriggerController, if it has one.
        m_collisionListen.m_onCollisionEnter = OnListenEnter;
        m_collisionListen.m_onTrightEnter = m_onTrightEnter;
        
        // Find returns null when the path is absent, and GetComponent on that throws. The check
        // below only covers a missing Animator.
        m_aniamtor = transform.Find("role/mainrole").GetComponent<Animator>();
        if (m_aniamtor)
        {
            m_animatorSpeed = m_aniamtor.speed;
        }
        m_roleAnimator = transform.Find("role").GetComponent<Animator>();

        m_colliders = gameObject.GetComponentsInChildren<Collider>();
        m_collider = gameObject.GetComponent<BoxCollider>();
        m_colliderScale = m_collider.size;
        m_renderers = gameObject.GetComponentsInChildren<Renderer>();

        //获取起步点  
        if (m_currentCannonBase != null && m_currentCannonBase.m_barrel != null)
        {
            // Origin for all distance values. It stays 0 when there is no cannon or barrel.
            this.m_startClamp = m_currentCannonBase.m_barrel.transform.position.y;
        }

        // Takes the first direct child named Hitpoint; deeper descendants are not searched.
        // m_hitpoint stays null when none matches, and the effect calls need it.
        for (int i = 0, length = gameObject.transform.childCount; i < length; i++)
        {
            if (gameObject.transform.GetChild(i).gameObject.name == "Hitpoint")
            {
                m_hitpoint = gameObject.transform.GetChild(i).gameObject;
                break;
            }
        }

        // Vector3.back means no respawn point. Any other value is a rocket respawn position,
        // consumed here so it is used once.
        Vector3 vec = GetGameState.GetGameController.GetRoleRespawnPoint();
        if (vec != Vector3.back)
        {
            GetGameState.GetGameController.SetRoleRespawnNull();
            transform.position = vec;
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.LOOKPLAYER));
            // The rocket state begins 0.55 s later, through YieldRocketRespawn.
            StartCoroutine(YieldRocketRespawn());
            ViewTools.setGameObjectActive(main_Rocket, true);
        }
        else
        {
            // Normal start: seating runs ArriveLevel and the LOAD branch of SwitchType.
            SetCurrentCannonBase(m_currentCannonBase);
            this.ActiveeMissionEffect(false);
        }

    }

    IEnumerator YieldRocketRespawn()
    {
        yield return new WaitForSeconds(0.55f);
        SwitchType(PlayerType.RocketReady);
    }

    #region 技能控制区域  
    /// <summary>
    /// 开始冲刺
    /// </summary>
    public bool PlayerSkillSprint()
    {
        // Fires the sprint buff and returns true only when the game is not respawning and the
        // current role has an unlocked special skill with ID 1. Otherwise it returns false and
        // changes nothing.
        if (!ModuleManager.GetGameDataModule().isRespawn)
        {
            RoleDataElement tempRoleElement = ModuleManager.GetRoleDataModule().GetCurrRole();
            if (tempRoleElement.skill_Special != null && tempRoleElement.skill_Special.ID == 1 && tempRoleElement.IsunLock_skillSpecial)
            {
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.sprint);
                return true;
            }
        }
        return false;
    }
    #endregion

    // Update is called once per frame
    void Update()
    {
        #region 暂停判断
        // While running, the movement and effect hooks run. While paused, the colliders are
        // flipped instead. Either way, the position is broadcast and the reflex controller is
        // updated every frame.
        if (!isPause)
        {
            if (m_onUpdate != null)
            {
                m_onUpdate();
            }

            if (m_onEffectUpdate != null)
            {
                m_onEffectUpdate();
            }
        }
        else
        {
            // Example: paused at time 10.0, the colliders flip at 10.0, 10.2, 10.4 and so on.
            // e_PausePlayer restores the saved state on resume.
            if (Time.time > ptime)
            {
                ptime = Time.time + 0.2f;
                m_colliderEnable = !m_colliderEnable;
                SetCollidersEnabled(m_colliderEnable);
            }
        }
        #endregion

        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshPlayerPoint, this.transform.position);

        reflexScriptControll.mUpdate();
    }

    #endregion



    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="animationName">Animation name.动画名称</param>
    private void PlayAniamtion(string animationName)
    {
        // Restarts the named state from its beginning on layer 0. Does nothing before Start has
        // found the animator.
        if (m_aniamtor == null)
        {
            return;
        }
        m_aniamtor.Play(animationName, 0, 0.0f);
    }

    /// <summary>
    /// In a cannon means loaded into a cannon that is not an auto-launch type.
    /// </summary>
    private bool IsInCannon()
    {
        return m_currentCannonBase != null && m_playerType == PlayerType.LOAD && !(m_currentCannonBase is BoomStaticAutoLaunch);
    }


    /// <summary>
    /// 切换状态
    /// </summary>
    /// <param name="playerType">Player type.玩家类型</param>
    public void SwitchType(PlayerType playerType)
    {
        // DEATH is final: once set, every later switch is ignored, so OnRoleDeath runs once.
        if (m_playerType == PlayerType.DEATH)
        {
            return;
        }

        // A second EMISSION request while already emitting is ignored, so the launch is not
        // restarted.
        if (playerType == PlayerType.EMISSION && m_playerType == PlayerType.EMISSION)
        {
            return;
        }

        // The type is stored before the branches, so helpers called below already see the new
        // state.
        m_playerType = playerType;
        if (m_aniamtor != null)
        {
            m_aniamtor.speed = m_animatorSpeed;
        }

        // Same test as IsInCannon, evaluated with the new type.
        bool inCannon = m_currentCannonBase != null && m_playerType == PlayerType.LOAD && !(m_currentCannonBase is BoomStaticAutoLaunch);

        if (playerType == PlayerType.DEATH)
        {
        }
        else
        {
            // While a jump is in progress the broadcast is held back; the LOAD branch sends it
            // after its jump cleanup.
            if (!isJumpSucess)
            {
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshRoleInCannon, inCannon);
            }
        }

        switch (playerType)
        {
            // Landing: resets scale, tweens and flight flags, disables colliders, and places and
            // parents the character on the barrel. It then fills the cannon, sets the distance and
            // hands control back to the joystick with the camera on the cannon.
            case PlayerType.LOAD:
                #region 状态处理
                EffectController.Builder().ActiveEffect("Effect_TakeOff", false);
                if (this.transform.localScale != Vector3.one)
                {
                    this.transform.localScale = Vector3.one;
                }

                // During a ladder climb the load is refused unless the cannon catches sprints. The
                // return skips the rest of the landing, but the type is already LOAD.
                if (ModuleManager.GetGameController.isLadderUping && !m_currentCannonBase.isSprintCatchRole)
                {
                    Debug.Log("dont load");
                    return;
                }

                #region 教学：到达第一个炮台

                // Starts the tutorial only when this level has one, the arrived cannon index
                // matches the tutorial's, and a tutorial view exists. The joystick stays off until
                // the tutorial callback.
                if (TutorialManager.instance.startTutorialByLevel(ModuleManager.GetLevelDataModule().GetCurrentLevelIndex(), TutorialManager.ViewType.PlayViewModule) && TutorialManager.instance.GetTutorialItem.goCannonIndex == ModuleManager.GetGameController.ArriveCannon && TutorialManager.instance.getTutorialView() != null)
                {
                    ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.GAME_JOYSTICKENABLE, false));
                    ZS_CorController.CoroutineInit(ZS_CoroutineType.Tutorial, YieldStartTutorial());
                }
                #endregion 

                isReflecting = false;
                currObsReflex = null;
                ModuleManager.GetGameController.isLadderUping = false;

                TweenScale m_tweenscale = GetComponent<TweenScale>();
                m_tweenscale.enabled = false;
                m_tweenscale.ResetToBeginning();
                TweenRotation m_trotation = GetComponent<TweenRotation>();
                m_trotation.enabled = false;
                m_trotation.ResetToBeginning();

                EffectController.Builder().ActiveEffect("Effect_Jet03",false);

                // Colliders stay off while seated; EMISSION turns them on again.
                SetCollidersEnabled(false);

                // Spring mode from a combo reach ends here: the widened box is restored now and
                // the flag is cleared two frames later.
                if (ModuleManager.GetGameDataModule().IsSpring)
                {
                    KAsync.Start().WaitForFrames(2).Then(() =>
                    {
                        ModuleManager.GetGameDataModule().SetIsSpring(false);
                    });

                    SetCollidersLarger(false);
                }

                //父物体设置成炮台  

                if (m_currentCannonBase != null && m_currentCannonBase.m_barrel != null)
                {
                    Transform trans = m_currentCannonBase.m_barrel.transform;
                    // The seat offset along the barrel depends on the UI system: 0.7 up in
                    // SkinChange, 0.2 down otherwise, in barrel-local units.
                    if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
                    {
                        this.transform.position = trans.TransformPoint(new Vector3(0, 0.7f, 0));
                    }
                    else
                    {
                        this.transform.position = trans.TransformPoint(new Vector3(0, -0.2f, 0));
                    }
                    this.transform.rotation = trans.rotation;
                    // Parented so the character follows the barrel as it moves or rotates.
                    this.transform.parent = trans;
                }
                PlayLandingEffect();
                m_onUpdate = null;



                if (m_currentCannonBase)
                {
                    // An auto-launch cannon triggers a charge: the camera enlarges, time runs at
                    // half speed and WaitStill restores normal time. m_isStill blocks a repeat
                    // until a normal cannon resets it.
                    if (m_currentCannonBase is BoomStaticAutoLaunch)
                    {
                        if (!m_isStill)
                        {
                            m_isStill = true;
                            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.CAMERASIZEEXPEND, CameraSizeType.ENLARGE));
                            PlayAniamtion("xuli");
                            // WaitForSeconds uses scaled time, so at timeScale 0.5 the 0.2 s wait
                            // in WaitStill lasts about 0.4 real seconds.
                            Time.timeScale = 0.5f;
                            StartCoroutine(WaitStill());
                            m_currentCannonBase.SetStorageCapacity(true);
                        }
                    }
                    else
                    {
                        m_currentCannonID = m_currentCannonBase.m_index;
                        // Section index from the cannon's MapElement, adjusted by the scene
                        // controller.
                        m_currentElementName = m_currentCannonBase.GetComponentInParent<MapElement>().m_Index;
                        m_currentElementName = SceneController.instance.AdjustMapIndex(m_currentElementName);
                        m_currentCannonBase.SetStorageCapacity(false);
                        PlayAniamtion("load");
                        m_isStill = false;
                    }

                    if (m_currentCannonBase != null)
                    {
                        m_currentCannonBase.SwitchBoomType(BoomType.FULL_TYPE);
                    }

                    if (m_currentCannonBase != null)
                    {
                        #region 关于距离叠加  
                        if (m_currentCannonBase.m_barrel != null)
                        {
                            // Landing writes Distance directly from the barrel height. The flight
                            // updates, by contrast, only raise it.
                            m_gameDataModule.Distance = m_currentCannonBase.m_barrel.transform.position.y - m_startClamp + GetGameState.GetGameController.saveDistance;
                        }
                        #endregion
                    }
                }


                // The emission effect is switched off, and the trail is hidden 0.3 s later only if
                // the character is still loaded. EMISSION removes that pending coroutine.
                ActiveeMissionEffect(false);
                //关闭轨迹  
                ZS_CorController.CoroutineInit(ZS_CoroutineType.DisableTrail, YieldDisableTrail());


                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.GAME_JOYSTICKENABLE, true));

                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.LOOKCANNON));

                #region Jump
                // Jump landing cleanup: resets the start cannon and restores the shield loop scale
                // hidden during the jump. It then resumes cannons, cancels the jump buff and sends
                // the in-cannon broadcast that SwitchType held back.
                if (isJumpSucess)
                {
                    if (m_jumpCannonBase)
                    {
                        m_jumpCannonBase.JumpReset();
                    }
                    m_jumpCannonBase = null;

                    if (effect_Shield_Loop != null)
                    {
                        effect_Shield_Loop.localScale = Vector3.one;
                    }
                    EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PauseCannon, false);

                    EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.JumpCannon1);
                    isJumpSucess = false;
                    m_roleAnimator.Play("idle");
                    isJumping = false;
                    EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshRoleInCannon, IsInCannon());
                }
                #endregion 

                if (isLevelSprint)
                {
                    // Cleared ten frames later, so IsCanEmission stays false for a moment after
                    // landing.
                    KAsync.Start().WaitForFrames(10).Then(() =>
                    {
                        isLevelSprint = false;
                    });

                }
                #endregion
                if (currentReflex != null)
                {
                    currentReflex = null;
                }
                // Resets reflex tracking so the next flight starts without old reflection data.
                reflexScriptControll.ClearReflexInfo();

                break;
            // Launch: takes the barrel's muzzle position, unparents, enables colliders and trail,
            // and plays the clip and effect for the cannon type. It then marks the cannon
            // launched, disables the joystick and installs OnUpdateEmission.
            case PlayerType.EMISSION:
                #region 状态处理
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshRoleInCannon, false);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshPropsIcon, true);

                if (isJumping)
                {
                    m_roleAnimator.gameObject.SetActive(true);
                    isJumping = false;
                }
                isReflecting = false;

                // Start point of the path that drawLaser traces.
                emissionPosition = this.transform.position;

                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PlayerEMISSION);
                // Cancels the pending trail hide from the last landing so the new trail stays
                // visible.
                ZS_CorController.RemoveCoroutine(ZS_CoroutineType.DisableTrail);
                ViewTools.setGameObjectActive(main_trail, true);

                SetCollidersEnabled(true);

                //取消父级  
                if (m_currentCannonBase != null && m_currentCannonBase.m_barrel != null)
                {
                    // The position is taken from the barrel before unparenting. The 0.7 offset
                    // equals the SkinChange seat height.
                    this.transform.position = m_currentCannonBase.m_barrel.transform.TransformPoint(new Vector3(0, 0.7f, 0));
                    this.transform.rotation = m_currentCannonBase.m_barrel.transform.rotation;
                }

                this.transform.parent = null;
                if (m_currentCannonBase is BoomStaticAutoLaunch)
                {
                    PlayAniamtion("xulifashe");
                }
                else
                {
                    PlayAniamtion("emission");
                }


                //特效  
                if (GameLauncher.instance.gameUISystem == UISystemType.SkinChange)
                {
                    ActiveeMissionEffect(true);
                }
                else
                {
                    // With no cannon, the plane jet effect plays at the character; otherwise the
                    // take-off effect plays at the hitpoint. Each copy destroys itself after 2 s.
                    if (m_currentCannonBase == null)
                    {
                        CreateAutoDestroyEffect("Effect_planeJet", this.transform.position);
                    }
                    else
                    {
                        CreateAutoDestroyEffect("Effect_everyTakeOff", this.m_hitpoint.transform.position);
                    }
                }

                if (m_currentCannonBase)
                {
                    m_currentCannonBase.SwitchBoomType(BoomType.LAUNCH_TYPE);
                }


                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.GAME_JOYSTICKENABLE, false));
                m_onUpdate = OnUpdateEmission;

                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.LOOKPLAYER));
                #endregion
                break;

            case PlayerType.CombosReach:
                DoCombosReach();
                break;

            // Shrink state: the trail goes off, and OnUpdateSmallEmission then climbs while
            // shrinking the character.
            case PlayerType.EMISSIONSmall:

                #region 拖尾和变小  
                ViewTools.setGameObjectActive(main_trail, false);
                m_onUpdate = OnUpdateSmallEmission;

                #endregion
                break;

            // Clears the cannon, blocks emission through isLevelSprint and runs YieldCombosReady,
            // which requests CombosReach by event.
            case PlayerType.CombosReady:
                #region 连击预备
                if (m_currentCannonBase != null)
                {
                    m_currentCannonBase.clear();  //开启执行炮台clear  
                }
                isReflecting = false;
                isLevelSprint = true;
                StartCoroutine(YieldCombosReady());
                #endregion
                break;

            case PlayerType.CombosClose:
                DoCombosClose();
                break;

            case PlayerType.CombosChest:
                DoCombosChest();
                break;

            // Runs once, because SwitchType rejects every call after the type is DEATH.
            case PlayerType.DEATH:
                OnRoleDeath(PlayerType.DEATH);
                break;

            case PlayerType.JumpEmission:
                DoJumpEmission();
                break;
            case PlayerType.Jump3Emission:
                DoJump3Emission();
                break;
            case PlayerType.ReadyReflex:
                SetArriveReflex();
                break;
            #region 火箭相关  
            case PlayerType.RocketReady:
                OnRocketReady();
                break;
            case PlayerType.RocketStay:
                OnRocketStay();
                break;
            case PlayerType.RocketExit:
                OnRocketExit();
                break;
                #endregion
        }
    }
    /// <summary>
    /// Plays the radiation effect at the barrel, or at the character when there is no barrel.
    /// </summary>
    void PlayLandingEffect()//到达炮台特效
    {
        //状态：1到达一个炮台，2替换炮台 播放着陆特效

        Vector3 vector3 = m_currentCannonBase != null && m_currentCannonBase.m_barrel != null ? m_currentCannonBase.m_barrel.transform.position : this.transform.position;
        SpecialEffectManager.Instance.ActiveEffect("Effect_planeRadiation", vector3, Quaternion.identity, null);
    }
    /// <summary>
    /// A launch is allowed only when not jumping, no sprint buff is running (or no buff controller
    /// exists) and no combo sprint is active.
    /// </summary>
    public bool IsCanEmission()
    {
        return !isJumping && (BuffController.instance == null || !BuffController.instance.IsRunningBuff_Sprite()) && !isLevelSprint;
    }
    //弹射发射
    private void DoJumpEmission()
    {
        #region 发射
        // Jump launch. It needs a current cannon with a next cannon, since both are used
        // unchecked. The character leaves the barrel and plays the jump start, and
        // OnUpdateJumpEmission flies it to the next barrel, or the cannon root when there is none.
        // Meanwhile cannons are paused and the shield loop is hidden.
        isJumping = true;
        m_NextCannonBase = m_currentCannonBase.GetNextCannon();
        m_NextCannonTransform = m_NextCannonBase.m_barrel != null ? m_NextCannonBase.m_barrel.transform : m_NextCannonBase.transform;
        isJumped = false;

        isReflecting = false;

        emissionPosition = this.transform.position;

        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PlayerEMISSION);
        ZS_CorController.RemoveCoroutine(ZS_CoroutineType.DisableTrail);
        // SetTrail picks between the normal trail and the slow-motion trail.
        SetTrail(false);

        ActiveeMissionEffect(false);

        SetCollidersEnabled(true);

        //取消父级  
        if (m_currentCannonBase != null && m_currentCannonBase.m_barrel != null)
        {
            this.transform.position = m_currentCannonBase.m_barrel.transform.TransformPoint(new Vector3(0, 0.7f, 0));
            this.transform.rotation = m_currentCannonBase.m_barrel.transform.rotation;
        }

        this.transform.parent = null;
        m_roleAnimator.Play("jumpStart");
        PlayAniamtion("emission");

        m_jumpCannonBase = m_currentCannonBase;

        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.GAME_JOYSTICKENABLE, false));
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.LOOKPLAYER));
        m_onUpdate = OnUpdateJumpEmission;

        #region 弹跳弹出
        isJumpSucess = true;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PauseCannon, true);

        if (effect_Shield_Loop != null)
        {
            effect_Shield_Loop.localScale = Vector3.zero;
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// The triple-jump prop is refused while a triple jump is armed; every other prop type returns
    /// true.
    /// </summary>
    public bool IsCanUseProp(PropsDataModule.PropType PType)
    {
        if (PType == PropsDataModule.PropType.JumpCannon3)
        {
            return !isCanJumpNext;
        }
        return true;
    }

    /// <summary>
    /// Arms the triple jump, announces the prop state and starts the coroutine named OnJump3 by its
    /// string name.
    /// </summary>
    private void DoJump3Emission()
    {
        isCanJumpNext = true;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PropState, new System.Collections.Generic.KeyValuePair<BuffType, bool>(BuffType.JumpCannon3, true));
        StartCoroutine("OnJump3");
    }
    /// <summary>
    /// Moves in the z = -2 plane toward the target at 10 units per smoothed second, facing along
    /// the remaining path. At 60 fps that is about 0.17 units per frame. This method never switches
    /// to LOAD itself.
    /// </summary>
    private void OnUpdateJumpEmission()
    {
        Vector3 start = new Vector3(this.transform.position.x, this.transform.position.y, -2);
        Vector3 end = new Vector3(m_NextCannonTransform.transform.position.x, m_NextCannonTransform.transform.position.y, -2);

        Vector3 moveVector = Vector3.MoveTowards(start, end, Time.smoothDeltaTime * 10);
        this.transform.position = moveVector;
        this.transform.up = end - start;

        #region 关于距离叠加  
        m_distance = this.transform.position.y - m_startClamp + GetGameState.GetGameController.saveDistance;
        if (m_distance > m_gameDataModule.Distance)
        {
            m_gameDataModule.Distance = m_distance;
        }
        #endregion

        // Within 1.5 units the landing clip plays, once per jump.
        if (!isJumped && Vector3.Distance(start, end) < 1.5f)
        {
            m_roleAnimator.Play("jumpEnd");
            isJumped = true;
        }
    }

    IEnumerator YieldDisableTrail()
    {
        yield return new WaitForSeconds(0.3f);
        if (m_playerType == PlayerType.LOAD)
        {
            ViewTools.setGameObjectActive(main_trail, false);
        }
    }

    /// <summary>
    /// 发射
    /// 1、连击终点超容上升
    /// 2、小规模连击终点
    /// </summary>
    private void DoCombosReach()
    {
        // Combo rise: restores normal time, enables spring mode with a 100-wide box and unparents
        // the character upright. It then runs OnUpdateCombos at speed 25, raised to 30 after 0.65
        // s.
        EffectController.Builder().ActiveEffect("Effect_Role", false);

        Time.timeScale = 1f;
        ModuleManager.GetGameDataModule().SetIsSpring(true);
        // A width of 100 makes the box span far past the character sideways; LOAD restores the
        // saved size.
        SetCollidersLarger(true);

        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.CAMERASIZEEXPEND, CameraSizeType.NARROW_Player));
        SetCollidersEnabled(true);

        PlayAniamtion("emission");

        transform.rotation = Quaternion.Euler(Vector3.zero);
        this.transform.parent = null;

        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshCombosReach, true);

        combos_speed = 25f;

        #region 关于距离叠加  
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshGoldRain);
        #endregion
        ballMoveVector = Vector3.zero;
        m_onUpdate = OnUpdateCombos;

        KAsync.Start().WaitForSeconds(0.65f).Then(() =>
        {
            combos_speed = 30f;
        });


    }

    /// <summary>
    /// 收取奖励飞到顶
    /// </summary>
    private void DoCombosChest()
    {
        // Timeline: the camera slow-follows now and the upward flight starts at 0.3 s. At 2 s the
        // jet effect and combo flag end with a sound, and at 4 s the character is moved to the
        // bottom cannon with the chest camera.
        EffectController.Builder().ActiveEffect("Effect_TakeOff", true, this.transform.TransformPoint(0, 0, -1), Quaternion.identity);
        KAsync.Start().WaitForSeconds(0.3f).Then(delegate
        {
            m_onUpdate = OnUpdateCombosChest;
        });

        Vector3 _cannonPos = Vector3.zero;
        KAsync.Start().WaitForSeconds(2f).Then(delegate
        {
            //特效
            EffectController.Builder().ActiveEffect("Effect_Jet03",false);
            //重置
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshCombosReach, false);
            //声音
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/outfly", 2f);
        });

        KAsync.Start().WaitForSeconds(4f).Then(delegate
        {
            _cannonPos = SceneController.instance.FindBottomCannon().transform.position;
            transform.position = _cannonPos;

            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.ChestFollow));

            EffectController.Builder().ActiveEffect("Effect_TakeOff", false);
        });

        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.LOOKPLAYERSlow));

    }

    /// <summary>
    /// 结束奖励金雨
    /// </summary>
    private void DoCombosClose()
    {
        // Hands the sprint's end to the scene controller at once, and turns off the jet effect 1.5
        // s later.
        KAsync.Start().WaitForSeconds(1.5f).Then(delegate
        {
            EffectController.Builder().ActiveEffect("Effect_Jet03", false);
        });
        GetGameState.GetGameController.GetSceneController.OnCloseSprint();
    }

    /// <summary>
    /// 预备
    /// </summary>
    /// <returns>The combos ready.</returns>
    private IEnumerator YieldCombosReady()
    {
        // Stops movement and plays charge effects. After 0.1 s it widens the camera and halves
        // time, so the next 0.4 s wait lasts about 0.8 real seconds. It ends by swapping effects
        // and requesting CombosReach through the event manager.
        EffectController.Builder().ActiveEffect("Effect_StarsBoom", true, this.transform.TransformPoint(0, -2, -1), transform.rotation, transform);
        ViewTools.setGameObjectActive(main_trail, false);


        m_onUpdate = null;
        EffectController.Builder().ActiveEffect("Effect_dapao_white", true, this.transform.TransformPoint(0, 0, -1), transform.rotation, transform);

        yield return new WaitForSeconds(0.1f);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.CAMERASIZEEXPEND, CameraSizeType.ENLARGE_Player));
        Time.timeScale = 0.5f;

        yield return new WaitForSeconds(0.4f);


        if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.LOOKPLAYER));
        }


        EffectController.Builder().ActiveEffect("Effect_dapao_white", false);
        EffectController.Builder().ActiveEffect("Effect_Jet03", true, this.transform.TransformPoint(0, 0, -1), transform.rotation, transform);
        EffectController.Builder().ActiveEffect("Effect_TakeOff", true, this.transform.TransformPoint(0, 0, -1), Quaternion.identity);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SWITCHPLAYERTYPE, PlayerType.CombosReach));


    }

    /// <summary>
    /// Set during an auto-launch charge and cleared on landing in a normal cannon.
    /// </summary>
    private bool m_isStill = false;   //炮台次置为0
    /// <summary>
    /// 等待动画播放完
    /// </summary>
    /// <returns>The still.</returns>
    private IEnumerator WaitStill()
    {
        // Ends the charge started on an auto-launch cannon by restoring time and narrowing the
        // camera.
        yield return new WaitForSeconds(0.2f);
        Time.timeScale = 1f;
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.CAMERASIZEEXPEND, CameraSizeType.NARROW));
    }

    /// <summary>
    /// 检测死亡  
    /// </summary>
    /// <param name="_otype">Type.</param>
    public void CrashDeath(OverType _otype)
    {
        // For a rocket crash, the first Rigidbody in the hierarchy falls under gravity. Its z
        // position is locked, and it may rotate only about z.
        if (_otype == OverType.rocket)
        {
            Rigidbody rocketM_Rigidbody = gameObject.GetComponentInChildren<Rigidbody>();
            rocketM_Rigidbody.useGravity = true;
            rocketM_Rigidbody.constraints = RigidbodyConstraints.None;
            rocketM_Rigidbody.constraints |= RigidbodyConstraints.FreezePositionZ;
            rocketM_Rigidbody.constraints |= RigidbodyConstraints.FreezeRotationX;
            rocketM_Rigidbody.constraints |= RigidbodyConstraints.FreezeRotationY;
        }
    }

    /// <summary>
    /// 爆炸时刻
    /// </summary>
    /// <param name="speed">Speed.</param>
    public void OnBomb(float speed)
    {
        // The changed animation speed lasts until the next state switch or resume restores
        // m_animatorSpeed.
        if (m_aniamtor == null)
        {
            return;
        }
        m_aniamtor.speed = speed;
    }



    /// <summary>
    /// 设置当前炮台
    /// </summary>
    /// <param name="cannonBase"></param>
    public void SetCurrentCannonBase(ZSBoomAbstract cannonBase)
    {
        // Order matters: the cannon is stored first so ArriveLevel and the LOAD branch both use
        // it.
        m_currentCannonBase = cannonBase;

        ArriveLevel();

        SwitchType(PlayerType.LOAD);
    }

    /// <summary>
    /// 到达炮台
    /// </summary>
    public ZSBoomAbstract GetCurrentCannonBase()
    {
        return m_currentCannonBase;
    }

    /// <summary>
    /// Loads the named prefab from Resources, spawns it at position with no rotation and destroys
    /// it after delay seconds, 2 by default.
    /// </summary>
    private void CreateAutoDestroyEffect(string name, Vector3 position, float delay = 2)
    {
        GameObject obj = (GameObject)GameObject.Instantiate(UnityEngine.Resources.Load<GameObject>(string.Format("GamePrefab/GameEffect/{0}", name)), position, Quaternion.identity);
        obj.name = name;
        obj.SetActive(true);
        GameObject.Destroy(obj, delay);
    }

    /// <summary>
    /// Toggles Effect_Role at the hitpoint, parented to the character. Turning it off sends the off
    /// call a second time. Needs m_hitpoint set.
    /// </summary>
    private void ActiveeMissionEffect(bool active, bool isMax = false)
    {
        if (isMax)
        {
            EffectController.Builder().ActiveEffect("Effect_Role", active, this.m_hitpoint.transform.position, this.transform.rotation, this.transform); //关闭 | 清除
        }
        else
        {
            EffectController.Builder().ActiveEffect("Effect_Role", active, this.m_hitpoint.transform.position, this.transform.rotation, this.transform); //关闭 | 清除
        }

        if (!active)
        {
            EffectController.Builder().ActiveEffect("Effect_Role", active, this.m_hitpoint.transform.position, this.transform.rotation, this.transform); //关闭 | 清除
        }
    }

    /// <summary>
    /// Sets every collider cached in Start to the same value; Start must have filled m_colliders
    /// first.
    /// </summary>
    public void SetCollidersEnabled(bool enabled)
    {
        for (int i = 0; i < m_colliders.Length; i++)
        {
            m_colliders[i].enabled = enabled;
        }
    }

    /// <summary>
    /// Widens only x to 100 and keeps the original y and z. False restores the saved size.
    /// </summary>
    public void SetCollidersLarger(bool mLarger)
    {
        if (mLarger)
        {
            m_collider.size = new Vector3(100, m_colliderScale.y, m_colliderScale.z);
        }
        else
        {
            m_collider.size = m_colliderScale;
        }
    }

    public void SetRenderersEnabled(bool enabled)
    {
        for (int i = 0; i < m_renderers.Length; i++)
        {
            m_renderers[i].enabled = enabled;
        }
    }

    /// <summary>
    /// Forwards a physical collision to the hit object's controller, if it has one.
    /// </summary>
    private void OnListenEnter(Collision collision)
    {
        //碰撞  
        BoomOnTriggerController controller = collision.gameObject.GetComponent<BoomOnTriggerController>();
        if (controller)
        {
            controller.EventDistribute(collision);
        }
    }
    private void m_onTrightEnter(Collider collider)
    {
        //碰撞  
        BoomOnTriggerController controller = collider.gameObject.GetComponent<BoomOnTriggerController>();
        if (controller)
        {
            controller.EventDistribute(collider);
        }
    }

    #region 上升时刻
    /// <summary>
    /// Straight flight along the character's local up at m_emissionSpeed per adjusted second, with
    /// the reflex object cleared every frame.
    /// </summary>
    private void OnUpdateEmission()
    {

        reflexScriptControll.SetReflexObj(null);
        float disPerframe = m_emissionSpeed * CommonTools.GetDeltaTime_Adjust();
        if (disPerframe > reflexScriptControll.GetLeftDis())
        {
            disPerframe = reflexScriptControll.GetLeftDis();
        }
        // Example: speed 20 at an adjusted delta of 0.02 moves 0.4 units this frame.
        this.transform.Translate(0, m_emissionSpeed * CommonTools.GetDeltaTime_Adjust(), 0, Space.Self);
        #region 关于距离叠加  
        m_distance = this.transform.position.y - m_startClamp + GetGameState.GetGameController.saveDistance;

        if (m_distance > m_gameDataModule.Distance)
        {
            m_gameDataModule.Distance = m_distance;
        }
        #endregion

    }

    /// <summary>
    /// Climbs 15 units/s while shrinking 10 per second on each axis. From scale 1 it reaches zero
    /// in 0.1 s and is held there once y goes negative.
    /// </summary>
    private void OnUpdateSmallEmission()
    {
        this.transform.Translate(0, 15f * Time.deltaTime, 0, Space.Self);
        #region 关于距离叠加  
        m_distance = this.transform.position.y - m_startClamp + GetGameState.GetGameController.saveDistance;

        if (m_distance > m_gameDataModule.Distance)
        {
            m_gameDataModule.Distance = m_distance;
        }
        #endregion

        this.transform.localScale -= new Vector3(10f, 10f, 10f) * Time.deltaTime;
        if (this.transform.localScale.y < 0)
        {
            this.transform.localScale = Vector3.zero;
        }
    }


    #endregion

    #region 连击相关
    /// <summary>
    /// 连击超容
    /// </summary>
    private void OnUpdateCombos()
    {
        // Speed decays 5 per second down to a floor of 20, so starting from 30 it takes 2 s. The
        // camera is forced back to NARROW_Player whenever it differs, and in Ari matches also to
        // LOOKPLAYER.
        combos_speed -= 5 * Time.deltaTime;
        if (combos_speed < 20)
        {
            combos_speed = 20;
        }
        transform.localEulerAngles = Vector3.up;
        float tempSpeed = combos_speed * Time.deltaTime;
        // Caps the step at 1 unit per frame. For example, speed 25 with a 0.05 s frame gives 1.25,
        // capped to 1.
        if (tempSpeed > 1)
        {
            tempSpeed = 1;
        }

        this.transform.Translate(0, tempSpeed, 0, Space.Self);

        // Lerp by deltaTime eases x toward 0; at 60 fps about 1/60 of the gap closes each frame.
        transform.position = Vector3.Lerp(transform.position, new Vector3(0, transform.position.y, transform.position.z), Time.deltaTime);
        #region 关于距离叠加  
        m_distance = this.transform.position.y - m_startClamp + GetGameState.GetGameController.saveDistance;

        if (m_distance > m_gameDataModule.Distance)
        {
            m_gameDataModule.Distance = m_distance;
        }
        #endregion
        if (ModuleManager.GetGameController.GetCameraController.m_cameraSizeType != CameraSizeType.NARROW_Player)
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.CAMERASIZEEXPEND, CameraSizeType.NARROW_Player));
        }

        if (ModuleManager.GetGameController.m_mathchType == MatchType.Ari && ModuleManager.GetGameController.GetCameraController.m_cameraType != CameraType.LOOKPLAYER)
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.LOOKPLAYER));
        }
    }

    /// <summary>
    /// 收下箱子
    /// </summary>
    private void OnUpdateCombosChest()
    {
        // Rises 10 units/s in world space, regardless of rotation.
        transform.localEulerAngles = Vector3.up;
        this.transform.Translate(0, 10 * Time.deltaTime, 0, Space.World);
        #region 关于距离叠加  
        m_distance = this.transform.position.y - m_startClamp + GetGameState.GetGameController.saveDistance;

        if (m_distance > m_gameDataModule.Distance)
        {
            m_gameDataModule.Distance = m_distance;
        }
        #endregion
    }

    /// <summary>
    /// 连击近点旋转
    /// </summary>
    private void OnUpdateCloseCombos()
    {
        // Spins 500 degrees per second about z.
        transform.Rotate(Vector3.forward * Time.deltaTime * 500f);
    }

    /// <summary>
    /// 连击近点移动
    /// </summary>
    private void OnUpdateCloseCombos_Move()
    {
        // Moves toward Pos_CloseCombos_Move at 5 units/s while spinning at the same rate as
        // OnUpdateCloseCombos.
        transform.position = Vector3.MoveTowards(transform.position, Pos_CloseCombos_Move, 5f * Time.deltaTime);
        transform.Rotate(Vector3.forward * Time.deltaTime * 500f);
    }
    #endregion

    #region Trail
    /// <summary>
    /// Trail objects. The main trail is found in Building. The slow trail is a pooled particle used
    /// only when not at normal speed.
    /// </summary>
    private GameObject main_trail;     //大拖尾
    private ParticleSystem slow_trail;          //🐌速度拖尾
    public GameObject main_Rocket;
    /// <summary>
    /// At normal speed the main trail is toggled and any slow trail stopped. In slow motion a
    /// pooled "canying" particle is spawned instead and the main trail stays hidden.
    /// </summary>
    private void SetTrail(bool isActive)
    {
        //切换拖尾  
        if (ViewTools.IsNormalSpeed())
        {
            ViewTools.setGameObjectActive(main_trail, isActive);
            if (slow_trail != null)
            {
                slow_trail.Stop();
            }
        }
        else
        {
            if (isActive)
            {
                slow_trail = PoolManager.instance.poolEffect.DoSpawnNew("Effect_canying", this.transform, 3).GetComponentInChildren<ParticleSystem>();
                slow_trail.Play();
            }
            else
            {
                if (slow_trail != null)
                {
                    slow_trail.Stop();
                    // Stopping also unparents the effect's root from the character, so the
                    // particles left behind no longer follow it.
                    slow_trail.transform.parent.parent = null;//移除慢动作轨迹  
                }
            }
            ViewTools.setGameObjectActive(main_trail, false);
        }
    }

    #endregion

    #region 火箭位置控制  
    /// <summary>
    /// Ramps from 5 toward 10 in Ready, is 10 in Stay and falls to 0 in Exit.
    /// </summary>
    private float rocketSpeed = 5;
    public Transform Effect_weiyan;
    /// <summary>
    /// Horizontal drag in the rocket states. mData is an object[] holding a Vector3 direction and a
    /// float distance. A step is applied only if the result stays inside 15%–85% of the viewport
    /// width. The first step after a direction change is zeroed, together with the slider speed.
    /// </summary>
    public void RefreshRolePosition(object mData)
    {
        //火箭状态位移 
        if (this.m_playerType == PlayerType.RocketStay || this.m_playerType == PlayerType.RocketReady)
        {
            object[] arr = (object[])mData;
            Vector3 dir = (Vector3)arr[0];
            float dis = (float)arr[1];
            Vector3 screenMove;
            if (dir.x > 0)
            {
                if (lastPoint == -1)
                {
                    dis = 0;
                    GameHandlerEvent.rocketSliderSpeed = 0;
                }
                screenMove = Camera.main.WorldToViewportPoint(new Vector3(this.transform.position.x + dis, this.transform.position.y, this.transform.position.z));
                // Example: at viewport x 0.8, a step that would land at 0.9 is refused, but
                // lastPoint is still updated.
                if (screenMove.x < 0.85f)
                {
                    this.transform.Translate(dis, 0, 0, Space.World);
                }
                lastPoint = 1;
            }
            else if (dir.x < 0)
            {
                if (lastPoint == 1)
                {
                    dis = 0;
                    GameHandlerEvent.rocketSliderSpeed = 0;
                }
                screenMove = Camera.main.WorldToViewportPoint(new Vector3(this.transform.position.x - dis, this.transform.position.y, this.transform.position.z));
                if (screenMove.x > 0.15f)
                {
                    this.transform.Translate(-dis, 0, 0, Space.World);
                }
                lastPoint = -1;
            }
        }
    }

    /// <summary>
    /// Rocket start: rocket camera, no movement, rocket model and tail flame on. After 0.3 s,
    /// YieldRocketReady enables the joystick and the climb.
    /// </summary>
    private void OnRocketReady()
    {
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.LookRocketReady));
        m_onUpdate = null;
        PlayAniamtion("load");

        ViewTools.setGameObjectActive(main_trail, false);
        ViewTools.setGameObjectActive(main_Rocket, true);
        Effect_weiyan = PoolManager.instance.poolEffect.Spwan("Effect_TailFlame", this.transform, new Vector3(0f, 0.2f, 0f), Quaternion.identity, "GamePrefab/GameEffect/");
        StartCoroutine(YieldRocketReady());
    }
    /// <summary>
    /// Resets the rocket speed to 5 before the delay, so each ready phase ramps up from the same
    /// value.
    /// </summary>
    IEnumerator YieldRocketReady()
    {
        rocketSpeed = 5;
        yield return new WaitForSeconds(0.3f);
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.GAME_JOYSTICKENABLE, true));
        GameHandlerEvent.isRocketStay = true;
        m_onUpdate = OnUpdateRocketReady;
    }

    private void OnRocketStay()
    {
        GameHandlerEvent.isRocketStay = true;
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.LookRocketStay));

        rocketSpeed = 10;
        m_onUpdate = OnUpdateRocketStay;
    }
    private void OnRocketExit()
    {
        GameHandlerEvent.isRocketStay = false;
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.LookRocketExit));
        m_onUpdate = OnUpdateRocketExit;
    }
    /// <summary>
    /// Speed grows 8 per second from 5 and is capped at 10 (about 0.63 s), after which RocketStay
    /// begins.
    /// </summary>
    private void OnUpdateRocketReady()
    {
        rocketSpeed += 8f * Time.deltaTime;
        if (rocketSpeed > 10)
        {
            rocketSpeed = 10;
        }
        transform.localEulerAngles = Vector3.up;
        float tempSpeed = rocketSpeed * Time.deltaTime;
        if (tempSpeed > 1)
        {
            tempSpeed = 1;
        }

        this.transform.Translate(0, tempSpeed, 0, Space.Self);
        #region 关于距离叠加  
        m_distance = this.transform.position.y - m_startClamp + GetGameState.GetGameController.saveDistance;
        if (m_distance > m_gameDataModule.Distance)
        {
            m_gameDataModule.Distance = m_distance;
        }
        #endregion
        // The exact comparison works because the cap sets the speed to exactly 10.
        if (rocketSpeed == 10)
        {
            SwitchType(PlayerType.RocketStay);
        }
    }
    /// <summary>
    /// Constant climb at the speed set by OnRocketStay, with no per-frame cap.
    /// </summary>
    private void OnUpdateRocketStay()
    {
        transform.localEulerAngles = Vector3.up;

        float tempSpeed = rocketSpeed * Time.deltaTime;

        this.transform.Translate(0, tempSpeed, 0, Space.Self);
        #region 关于距离叠加  
        m_distance = this.transform.position.y - m_startClamp + GetGameState.GetGameController.saveDistance;
        if (m_distance > m_gameDataModule.Distance)
        {
            m_gameDataModule.Distance = m_distance;
        }
        #endregion
    }
    /// <summary>
    /// Speed falls 15 per second, so from 10 it reaches 0 in about 0.67 s. The clamp makes zero
    /// exact, which is what triggers the arrival branch.
    /// </summary>
    private void OnUpdateRocketExit()
    {
        rocketSpeed -= 15 * Time.deltaTime;
        if (rocketSpeed < 0)
        {
            rocketSpeed = 0;
        }
        transform.localEulerAngles = Vector3.up;
        float tempSpeed = rocketSpeed * Time.deltaTime;

        this.transform.Translate(0, tempSpeed, 0, Space.Self);
        #region 关于距离叠加  
        m_distance = this.transform.position.y - m_startClamp + GetGameState.GetGameController.saveDistance;
        if (m_distance > m_gameDataModule.Distance)
        {
            m_gameDataModule.Distance = m_distance;
        }
        #endregion
        // Once stopped, picks the next cannon by position when none is current. It then drops the
        // rocket model and tail flame, spawns an explosion that YildGoInCannon removes after 1 s,
        // and flies to the cannon. Replacing m_onUpdate makes this branch run once.
        if (rocketSpeed == 0)
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.LOOKPLAYER));
            ActiveeMissionEffect(false);
            if (this.m_currentCannonBase == null)
            {
                cannon = ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetNextCannonByPlayPos();
            }
            else
            {
                cannon = this.m_currentCannonBase.GetNextCannon();
            }
            PlayAniamtion("emission");
            ViewTools.setGameObjectActive(main_trail, true);
            m_onUpdate = OnUpdateRoleGoCannon;

            Effect_baozha = PoolManager.instance.poolEffect.DoSpawn("Effect_Boom", this.transform);
            ViewTools.setGameObjectActive(main_Rocket, false);
            PoolManager.instance.poolEffect.DoDeSpawn(Effect_weiyan);
            StartCoroutine(YildGoInCannon());
        }
    }
    #endregion
    #region 火箭回到炮台  
    /// <summary>
    /// Moves toward x = 0 at the cannon's height. When within 0.5 units below it, or anywhere above
    /// it, the character is seated there and arrival is announced.
    /// </summary>
    private void OnUpdateRoleGoCannon()
    {
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, cannon.transform.position.y, transform.position.z), m_emissionSpeed * CommonTools.GetDeltaTime_Adjust());
        if (cannon.transform.position.y - this.transform.position.y <= 0.5f)
        {
            m_onUpdate = null;
            SetCurrentCannonBase(cannon);
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.ARRIVEGOCANNON, cannon));
        }
    }
    Transform Effect_baozha;
    IEnumerator YildGoInCannon()
    {
        yield return new WaitForSeconds(1f);
        PoolManager.instance.poolEffect.DoDeSpawn(Effect_baozha);
        ViewTools.setGameObjectActive(main_Rocket, false);
    }
    #endregion
    #region 破坏角色  
    /// <summary>
    /// Unparents, removes every listener RegisterEvent added, then destroys the object; Unity
    /// carries out the destroy at the end of the frame.
    /// </summary>
    public void DestroyLocal()
    {
        transform.parent = null;
        //完成destroy要把注册的东西删除掉，不然有enbuff等会出现maptrigger 因为角色destroy 导致 堆积  
        CancellationEvent();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 动态取值 
    /// </summary>
    /// <returns>The my position.</returns>
    public Vector3 GetMyPosition()
    {
        // While loaded, reports the cannon's position instead of the character's own.
        if (m_playerType == PlayerType.LOAD && m_currentCannonBase != null)
        {
            return m_currentCannonBase.transform.position;
        }
        return transform.position;
    }
    #endregion

    #region 到达关卡节点触发器

    /// <summary>
    /// Sends the arrive event once per MapElement entered, with its name substituted for XXX.
    /// </summary>
    public void ArriveLevel()
    {
        if (m_currentCannonBase != null)
        {
            MapElement elem = m_currentCannonBase.transform.GetComponentInParent<MapElement>();
            if (elem != null && elem.transform != currLevel)
            {
                currLevel = elem.transform;
                UmengUtils.m_builder.SendMessageByID(GAEventType.Level_XXX_Arrive.Replace("XXX", currLevel.name));
            }
        }
    }
    #endregion

    #region 反射带

    /// <summary>
    /// Only the first contact with a reflector counts; repeat calls for the same one are ignored.
    /// Otherwise the heading is mirrored according to the reflector type.
    /// </summary>
    public void DoReflect(ObstacleReflex mObs)
    {
        if (currObsReflex != mObs)
        {
            isReflecting = true;
            currObsReflex = mObs;
            if (currObsReflex.refType == ReflexType.h)
                e_OnBoundary_H(null);
            else
                e_OnBoundary_V(null);
        }
    }

    private void OnUpdateReflect()
    {
    }

    /// <summary>
    /// Casts along local right against layer 9, up to 1000 units. On a hit it marks the previous
    /// point with a pooled effect, moves emissionPosition to the hit and returns the reflected
    /// direction; with no hit it returns the cast direction.
    /// </summary>
    Vector3 drawLaser(Vector3 startPoint)
    {
        RaycastHit box;
        Vector3 dir = this.transform.TransformDirection(Vector3.right);

        //得到碰撞挡板类，获取中心点，和镜面方向  
        if (Physics.Raycast(startPoint, dir, out box, 1000, 1 << 9))
        {
            //画一次反射路径  
            Transform effect = PoolManager.instance.poolEffect.DoSpawnNew("Effect_StarsLevel2");

            // Reflects the vector from the hit point back toward the start about the surface
            // normal.
            dir = Vector3.Reflect((startPoint - box.point).normalized, box.normal);
            effect.position = emissionPosition;
            Debug.Log(box.point + " == " + box.transform + " == " + startPoint);
            emissionPosition = box.point;
        }
        return dir;
    }
    #endregion

    #region 距离与反射

    /// <summary>
    /// 死亡时的距离
    /// </summary>
    public float PlayerDistance()
    {
        // Death height in level meters, rounded to two places. For example, y 1234 with
        // levelMeters 100 gives 12.34.
        return (float)Math.Round(deathPostion_y / SceneController.instance.levelMeters, 2);
    }
    /// <summary>
    /// 当前距离  
    /// </summary>
    /// <returns></returns>
    public float PlayerCurrDistance()
    {
        return (float)Math.Round(this.transform.position.y / SceneController.instance.levelMeters, 2);
    }

    public ReflexController reflexScriptControll;
    ObstacleReflex currentReflex;
    ObstacleReflex lastReflex;
    float curTime;
    /// <summary>
    /// A new reflector stops movement, remembers the previous one, plays the reflector and clears
    /// reflex data. It then aligns up with transDir and switches to ReadyReflex. The same reflector
    /// again does nothing.
    /// </summary>
    public void SetCurrentReflex(ObstacleReflex reflex, Transform transDir)
    {
        if (currentReflex != reflex)
        {
            m_onUpdate = null;
            this.isReflecting = true;
            if (currentReflex != null)
            {
                lastReflex = currentReflex;
            }
            currentReflex = reflex;
            currentReflex.PlayReflex();
            reflexScriptControll.ClearReflexInfo();
            this.transform.up = transDir.up;
            reflexScriptControll.SetReflexObj(null);
            SwitchType(PlayerType.ReadyReflex);
        }
    }
    /// <summary>
    /// Stops any pending OnReflex before starting it again by name, so only one runs. The cannon
    /// being left is kept in m_lastCurrentCB for the shield fallback.
    /// </summary>
    public void SetArriveReflex()
    {
        StopCoroutine("OnReflex");
        m_onUpdate = null;


        if (m_currentCannonBase != null)
        {
            m_lastCurrentCB = m_currentCannonBase;
        }
        m_currentCannonBase = null;
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.GAME_JOYSTICKENABLE, false));
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.LOOKPLAYER));
        StartCoroutine("OnReflex");

    }
    /// <summary>
    /// After intervalTime (0.06 s), reflex listening resumes and OnUpdateReflex takes over, unless
    /// the character landed or died in the meantime.
    /// </summary>
    IEnumerator OnReflex()
    {
        yield return new WaitForSeconds(intervalTime);
        ReflexController.isReflexListen = true;
        reflexScriptControll.mUpdate();
        if (m_playerType != PlayerType.LOAD && m_playerType != PlayerType.DEATH)
        {
            m_onUpdate = OnUpdateReflex;
        }
    }

    /// <summary>
    /// Counts intervalTime down by frame time, then sets isActiveReflex and ends.
    /// </summary>
    IEnumerator OnIntervalTime()
    {
        curTime = intervalTime;
        while (true)
        {
            curTime -= Time.deltaTime;
            if (curTime < 0 || (m_playerType == PlayerType.LOAD && m_playerType == PlayerType.DEATH))
            {
                isActiveReflex = true;
                break;
            }
            yield return null;

        }
    }

    /// <summary>
    /// Like emission, but the step is capped at the reflex controller's remaining distance so the
    /// character stops at the next reflection point. For example, a step of 0.4 with 0.25 left
    /// moves 0.25.
    /// </summary>
    void OnUpdateReflex()
    {
        reflexScriptControll.SetReflexObj(reflexScriptControll.emptyPointObj);
        float disPerframe = m_emissionSpeed * CommonTools.GetDeltaTime_Adjust();
        if (disPerframe > reflexScriptControll.GetLeftDis())
        {
            disPerframe = reflexScriptControll.GetLeftDis();
        }
        this.transform.Translate(0, disPerframe, 0, Space.Self);
        #region 关于距离叠加  
        m_distance = this.transform.position.y - m_startClamp + GetGameState.GetGameController.saveDistance;

        if (m_distance > m_gameDataModule.Distance)
        {
            m_gameDataModule.Distance = m_distance;
        }
        #endregion
    }

    /// <summary>
    /// 反射玩家  
    /// </summary>
    /// <param name="mData"></param>
    void OnRoleTriggerSwitch(object mData)
    {
        // mData must be a ZSBoomAbstract or null; it becomes the safe cannon for the knock-back.
        isSwitchTriggerInvincible = true;
        DoShowCrashShield((ZSBoomAbstract)mData);
    }

    /// <summary>
    /// 角色死亡  
    /// </summary>
    /// <param name="playerType"></param>
    public void OnRoleDeath(PlayerType playerType)
    {
        // Records the death height, cancels each listed buff and announces the death. Plain DEATH
        // hides the object with an effect and a camera shake; poison gas instead tints the
        // material and disables colliders. In both cases movement, collision callbacks and the
        // joystick stop.
        deathPostion_y = this.transform.position.y;
        isReflecting = false;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.Line);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.shield);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.doubleGold);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.doubleScore);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.JumpCannon1);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.JumpCannon3);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.sprint);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.SlowTime);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshRoleInCannon, false);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnPlayerDeath);

        TrailRenderer trail = gameObject.GetComponentInChildren<TrailRenderer>();
        if (trail != null)
        {
            trail.enabled = false;
        }

        if (playerType == PlayerType.DEATH)
        {
            gameObject.SetActive(false);
            CreateAutoDestroyEffect("Effect_planeDied02", this.transform.position);
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.SETCAMERATYPE, CameraType.SHAKE));
        }
        else if (playerType == PlayerType.Death_By_PoisonGas)
        {
            roleMaterial.SetColor("_Color", deathColor);
            roleMaterial.SetColor("_SColor", deathColor1);
            SetCollidersEnabled(false);
        }
        PlayAniamtion("death");
        m_onUpdate = null;
        ActiveeMissionEffect(false);
        m_collisionListen.m_onCollisionEnter = null;
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(ZS_EVENT_MANAGER.EVENT.GAME_JOYSTICKENABLE, false));
    }
    #endregion

}
