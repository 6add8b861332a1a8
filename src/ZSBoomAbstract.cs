/*
 * Base for cannon-like level elements. It moves between empty, loaded and launching through
 * SwitchBoomType, catches the player through a trigger controller on its child collider, and can
 * run a bomb countdown. For level files it exports its motion as tween data, read either from an
 * attached TweenPosition or TweenRotation or from the automatic settings of the BoomMove and
 * BoomRotation subclasses. Awake registers for named events and OnTriggerEvent routes incoming
 * ones by id to the handlers; OnDestroy removes the registrations. OnEnable resets state and
 * starts automatic motion a frame later, and OnDisable empties the cannon and returns any
 * safe-base effect to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Cannon;
using System;

public abstract class ZSBoomAbstract : ElementObject, IEventObject
{
    /// <summary>
    /// Current state; SwitchBoomType stores it before running the matching handler.
    /// </summary>
    [SerializeField]
    public BoomType m_boomType;
    /// <summary>
    /// 是否与人物绑定
    /// true 绑定
    /// false 解绑
    /// 过关条件时，提供判断使用
    /// </summary>
    public bool isSprintCatchRole = false;

    /// <summary>
    /// Set in Awake only when a child collider exists. OnEmpty, OnFull, OnLaunch and WaitEmission
    /// all read it, so these elements need a collider; BoomRod may lack one, and SwitchBoomType
    /// returns early for it.
    /// </summary>
    protected BoomOnTriggerController m_triggerController;
    public GameObject m_barrel;
    protected Vector3 m_initAngle = new Vector3(0f, 0f, 0f);
    protected Animator m_animator;

    /// <summary>
    /// Set when the player is caught and cleared again in OnEnable and OnDisable.
    /// </summary>
    public bool m_isOnTriggerProcess = false;

    GameObject m_BombEffect;       //生成的爆炸特效
    /// <summary>
    /// Animator speed captured in Awake. clear, BombShink and On_Refresh_SpeedSlow restore it, and
    /// changeAnimatorSpeed triples it.
    /// </summary>
    float m_AnimatorSpeed;

    public bool m_isPause = false;
    /// <summary>
    /// When true, a subclass's own motion is started by BoomPerformance a frame after enabling, and
    /// its settings are exported as tween data. OnReset turns it off.
    /// </summary>
    public bool m_automatically = true;

    public TweenElement tweenElement = new TweenElement();

    public Effect_Safe m_EffectSafe;

    public ZSBoomAbstract m_nextCannon = null;

    /// <summary>
    /// Index of a cannon to go to next. 0 means unset, and GetNextCannon then falls back to
    /// m_nextCannon or the nearest cannon above.
    /// </summary>
    public int m_nextCannonIndex = 0;

    #region Element

    public override ElementObjectType GetElementType()
    {
        return ElementObjectType.Cannon;
    }

    /// <summary>
    /// Starts from the base type looked up by the name of the child SkinnedMeshRenderer, so that
    /// name must be a key of CannonBaseType. Fixed becomes Universal_MOVE when a TweenPosition
    /// child exists or this is an automatic BoomMove; Rotate becomes Universal_ROATION in the
    /// matching rotation cases. Any other base type is returned unchanged.
    /// </summary>
    public override int GetSubType()
    {
        int cannonType = 0;
        SkinnedMeshRenderer smr = GetComponentInChildren<SkinnedMeshRenderer>();
        CannonDataType dataType = ElementTools.CannonBaseType[smr.name];
        cannonType = (int)dataType;
        TweenPosition tp = GetComponentInChildren<TweenPosition>();
        TweenRotation tr =  GetComponentInChildren<TweenRotation>();
        switch (dataType)
        {
            case CannonDataType.Fixed:
                if (tp != null)
                {
                    cannonType =  (int)CannonSubType.Universal_MOVE;
                }
                else if (this is BoomMove && m_automatically)
                {
                    cannonType = (int)CannonSubType.Universal_MOVE;
                }
                break;
            case CannonDataType.Rotate:
                if (tr != null)
                {
                    cannonType = (int)CannonSubType.Universal_ROATION;
                }
                else if (this is BoomRotation && m_automatically)
                {
                    cannonType = (int)CannonSubType.Universal_ROATION;
                }
                break;
        }

        return cannonType;
    }

    /// <summary>
    /// An attached TweenRotation takes priority over automatic BoomRotation settings. The result is
    /// null when neither applies.
    /// </summary>
    public ElementData GetRotateData()
    {
        ElementData element = null;
        TweenRotation tr = GetComponentInChildren<TweenRotation>();
        if(tr != null)
        {
            element = new ElementData();
            element.from = tr.from;
            element.to = tr.to;
            element.delay = tr.delay;
            element.time = tr.duration;
            element.curve = tr.animationCurve;
            element.style = tr.style;
            element.GroupIndex = tr.triggerGroup;
        }
        else if(this is BoomRotation)
        {
            BoomRotation br = this as BoomRotation;
            if(br.m_automatically)
            {
                element = new ElementData();
                // Angles are negated about z. A start angle of 360 or more makes from.z = -360.
                if(br.m_startAngle < 360f)
                {
                    element.from = Vector3.forward * br.m_startAngle * (-1);
                }
                else
                {
                    element.from = Vector3.forward * 360 * ((br.m_startAngle > 0) ? -1 : 1);
                }
                // A span strictly between -360 and 360 ping-pongs between the negated angles;
                // otherwise one full turn loops. For example, start 30 and end 120 gives from -30,
                // to -120, PingPong. Start 0 and end 720 gives to = -360, Loop. A span of exactly
                // -360 also gives to = from - 360.
                if (br.m_endAngle - br.m_startAngle < 360f && br.m_endAngle - br.m_startAngle > -360f)
                {
                    element.to = Vector3.forward * br.m_endAngle * (-1);
                    element.style = UITweener.Style.PingPong;
                }
                else
                {
                    element.to = element.from + Vector3.forward * ((br.m_endAngle - br.m_startAngle < -360) ? 360 : -360);
                    element.style = UITweener.Style.Loop;
                }
                // Subtracting the current z rotation makes both angles relative to the present
                // orientation. In the 30/120 example with z = 90, from becomes -120 and to becomes
                // -210.
                element.from -= Vector3.forward * br.transform.eulerAngles.z;
                element.to -= Vector3.forward * br.transform.eulerAngles.z;
                // Duration is the swept angle divided by the speed, rounded to two decimals; for
                // example, 90 degrees at speed 40 takes 2.25 s.
                element.time = (float)Math.Round(Mathf.Abs(element.to.z - element.from.z) / br.m_speed, 2);
                element.curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
                element.delay = 0f;
            }
        }
        return element;
    }

    /// <summary>
    /// An attached TweenPosition takes priority. Otherwise an automatic BoomMove ping-pongs between
    /// its first two path points, so m_path needs at least two entries. Time is distance / speed *
    /// 3; for example, points 2 units apart at speed 1 take 6 s.
    /// </summary>
    public ElementData GetMobileData()
    {
        ElementData element = null;
        TweenPosition tp = GetComponentInChildren<TweenPosition>();
        if (tp != null)
        {
            element = new ElementData();
            element.from = tp.from;
            element.to = tp.to;
            element.delay = tp.delay;
            element.time = tp.duration;
            element.curve = tp.animationCurve;
            element.style = tp.style;
            element.GroupIndex = tp.triggerGroup    ;
        }
        else if (this is BoomMove)
        {
            BoomMove bm = this as BoomMove;
            if (bm.m_automatically)
            {
                element = new ElementData();
                element.from = bm.m_path[0].localPosition;
                element.to = bm.m_path[1].localPosition;
                element.delay = 0f;
                element.time = Vector3.Distance(bm.m_path[0].localPosition, bm.m_path[1].localPosition) / bm.m_speed * 3f;
                element.curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
                element.style = UITweener.Style.PingPong;
            }
        }
        return element;
    }

    /// <summary>
    /// Returns an empty string instead of JSON when there is no movement data.
    /// </summary>
    public override string WritePosition()
    {
        ElementData element = GetMobileData();
        if (element != null)
        {
            return JsonUtility.ToJson(element);
        }
        return string.Empty;
    }

    /// <summary>
    /// Same pattern as WritePosition, using the rotation data.
    /// </summary>
    public override string WriteRotation()
    {
        ElementData element = GetRotateData();
        if (element != null)
        {
            return JsonUtility.ToJson(element);
        }
        return string.Empty;
    }

    /// <summary>
    /// Scale is never exported for this element.
    /// </summary>
    public override string WriteScale()
    {
        return string.Empty;
    }

    /// <summary>
    /// Resolves the next cannon in priority order: a matching m_index among the other active
    /// cannons, then the direct reference, then the nearest cannon above. An index with no match
    /// falls through to the later options.
    /// </summary>
    public ZSBoomAbstract GetNextCannon()
    {
        if(m_nextCannonIndex != 0)
        {
            ZSBoomAbstract[] boomAlls = FindObjectsOfType<ZSBoomAbstract>();
            for(int i = 0; i < boomAlls.Length; i++)
            {
                if(boomAlls[i] != this)
                {
                    if(boomAlls[i].m_index == m_nextCannonIndex)
                    {
                        return boomAlls[i];
                    }
                }
            }
        }
        if(m_nextCannon != null)
        {
            return m_nextCannon;
        }
        return GetPosYNextCannon();
    }

    /// <summary>
    /// Picks the cannon with the smallest positive world-y gap above this one, using -5000 to mean
    /// none found yet. For example, with this at y 0 and others at 3, 1.5 and -2, the one at 1.5
    /// wins. The result is null when nothing is above.
    /// </summary>
    ZSBoomAbstract GetPosYNextCannon()
    {
        ZSBoomAbstract[] boomAlls = FindObjectsOfType<ZSBoomAbstract>();
        ZSBoomAbstract boomNeed = null;
        float Distance = -5000;
        for(int i = 0; i < boomAlls.Length; i++)
        {
            if(boomAlls[i] != this)
            {
                float subDis = boomAlls[i].transform.position.y - transform.position.y;
                if(subDis > 0)
                {
                    if (Distance == -5000 || subDis < Distance)
                    {
                        Distance = subDis;
                        boomNeed = boomAlls[i];
                    }
                }
            }
        }

        return boomNeed;
    }
    #endregion

    #region Code inline
    public abstract void ResetData();

    bool m_storageCapacity = false;

    /// <summary>
    /// ResetData runs before the animator and trigger controller are looked up, so on this first
    /// call those fields are still unset.
    /// </summary>
    protected virtual void Awake()
    {
        EventRegistrar.Builder.RegistrarObject(EventNameList.e_PlayerEMISSION, this);
        EventRegistrar.Builder.RegistrarObject(EventNameList.e_ArriveLadderTarget, this);
        EventRegistrar.Builder.RegistrarObject(EventNameList.On_RefreshSafeAnimation, this);
        EventRegistrar.Builder.RegistrarObject(EventNameList.On_PauseCannon, this);
        ResetData();

        m_animator = this.gameObject.GetComponentInChildren<Animator>();
        Collider mCollider = this.GetComponentInChildren<Collider>();
        if (mCollider)
        {
            // Collisions go to RegisterOnTrigger, which is empty here, and trigger entries go to
            // m_callBackCollider.
            m_triggerController = BoomOnTriggerController.Instance(mCollider.gameObject);
            m_triggerController.CollisionEnterBack = this.RegisterOnTrigger;
            m_triggerController.TriggerEnterBack = this.m_callBackCollider;
        }
        else if(!(this is BoomRod))
        {
            Debug.LogError(this.gameObject.name + " collider is null");
        }
        if(m_animator != null)
        {
            m_AnimatorSpeed = m_animator.speed;
        }
        EventRegistrar.Builder.RegistrarObject(EventNameList.OnPlayerDeath, this);
        EventRegistrar.Builder.RegistrarObject(EventNameList.e_PausePlayer, this);
    }

    private void OnPlayerDeath(object mValue)
    {
        clear();
    }

    /// <summary>
    /// mValue must be a boxed bool, because the cast throws otherwise. True stops the _onOpen tween
    /// and false plays it forward; e_PauseCannon below does the same for the cannon-pause event.
    /// </summary>
    public virtual void e_PausePlayer(object mValue)
    {
        m_isPause = (bool)mValue;
        if (m_isPause)
        {
            tweenElement = ViewTools.StopTween(tweenElement, transform, TweentriggerType._onOpen, 0);
        }
        else
        {
            tweenElement = ViewTools.PlayForwardAsType(tweenElement, transform, TweentriggerType._onOpen, 0);
        }
    }

    public virtual void e_PauseCannon(object mValue)
    {
        m_isPause = (bool)mValue;
        if (m_isPause)
        {
            tweenElement = ViewTools.StopTween(tweenElement, transform, TweentriggerType._onOpen, 0);
        }
        else
        {
            tweenElement = ViewTools.PlayForwardAsType(tweenElement, transform, TweentriggerType._onOpen, 0);
        }
    }

    /// <summary>
    /// BoomRod ignores state changes. Guide cannons (BoomDriRotation with isGuide) open the rotate
    /// guide 0.3 s after loading and close it on launch.
    /// </summary>
    public void SwitchBoomType(BoomType _boomType)
    {
        if (this is BoomRod)
            return;
        m_boomType = _boomType;
        switch (_boomType)
        {
            case BoomType.EMPTY_TYPE:
                OnEmpty();
                break;
            case BoomType.FULL_TYPE:
                OnFull();
                if((this is BoomDriRotation) && (this as BoomDriRotation).isGuide)
                {
                    StartCoroutine(OpenGuide());
                }
                break;
            case BoomType.LAUNCH_TYPE:
                if ((this is BoomDriRotation) && (this as BoomDriRotation).isGuide)
                {
                    ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).CloseCannonRotateGuide();
                }
                OnLaunch();
                break;
        }
    }

    IEnumerator OpenGuide()
    {
        yield return new WaitForSeconds(0.3f);
        ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).OpenCannonRotateGuide(this, 0);
    }

    public void SetStorageCapacity(bool storageCapacity)
    {
        m_storageCapacity = storageCapacity;
    }

    /// <summary>
    /// Re-enables the trigger so an empty cannon can catch the player again.
    /// </summary>
    protected virtual void OnEmpty()
    {
        m_triggerController.IsListen = true;
    }

    /// <summary>
    /// Added at most once, then toggled through cantUpdate on later loads and launches.
    /// </summary>
    BoomDebug debugCannon;

    /// <summary>
    /// Listening is off while loaded. Storage-capacity cannons play "xuli" instead of "load" and
    /// skip the safe effect's load animation.
    /// </summary>
    protected virtual void OnFull()
    {
        if (GameLauncher.instance.isDebugCannon)
        {
            if (debugCannon == null)
            {
                debugCannon = this.gameObject.AddComponent<BoomDebug>();
            }
            else
            {
                debugCannon.cantUpdate = false;
            }
        }
        m_triggerController.IsListen = false;
        if (!m_storageCapacity)
        {
            PlayAnimation("load");
            if(m_EffectSafe != null)
            {
                m_EffectSafe.PlayLoad();
            }
        }
        else
        {
            PlayAnimation("xuli");
        }

        // In safe-cannon mode the safe animation is broadcast if it has not played yet, and the
        // method returns before any bomb countdown.
        if (ModuleManager.GetGameDataModule().IsSafeCannon)
        {
            if (!ModuleManager.GetGameController.isPlaySafeCannon)
            {
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshSafeAnimation, true);
            }
            return;
        }
        // Otherwise the countdown runs only in the STARUP and RESPAWN game types, and never for
        // guide cannons.
        if (ModuleManager.GetGameController.m_gameType == GameType.STARUP || ModuleManager.GetGameController.m_gameType == GameType.RESPAWN)
        {
            if ((this is BoomDriRotation) && (this as BoomDriRotation).isGuide)
            {
                return;
            }
            BombCountDown();
        }
    }


    /// <summary>
    /// Listening goes off now, and WaitEmission clears the countdown and turns it back on 0.1 s
    /// later. Random.Range on ints excludes its upper bound, so one of the three launch clips is
    /// picked.
    /// </summary>
    protected virtual void OnLaunch()
    {
        if (GameLauncher.instance.isDebugCannon && debugCannon != null)
        {
            debugCannon.cantUpdate = true;
        }
        m_triggerController.IsListen = false;
        StartCoroutine(WaitEmission());
        if (!m_storageCapacity)
        {
            PlayAnimation("emmision");
            if(m_EffectSafe != null)
            {
                m_EffectSafe.PlayEmission();
            }
        }
        else
        {
            PlayAnimation("xulifashe");
        }
        CreateGunMuzzleEffect();
        if (m_EffectSafe != null)
        {
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/daoju_Safe_Emission", 1);
        }
        string[] clipNames = new string[] { "PackFolder/Sound/CannonLaunch1", "PackFolder/Sound/CannonLaunch2", "PackFolder/Sound/CannonLaunch3" };
        int randomIndex = UnityEngine.Random.Range(0, clipNames.Length);
        ZS_AudioController.Instantiate().PlayEffectAudio(clipNames[randomIndex], 0.3f);
    }

    IEnumerator WaitEmission()
    {
        yield return new WaitForSeconds(0.1f);
        clear();
        m_triggerController.IsListen = true;
    }
    public void PlayAnimation(string animationName)
    {
        if (m_animator == null)
            return;
        m_animator.Play(animationName,0,0);

    }

    /// <summary>
    /// Empty hook that subclasses can override for collisions.
    /// </summary>
    protected virtual void RegisterOnTrigger(Collision collision)
    {
    }

    /// <summary>
    /// When not in spring mode, or when this element is bound to the player, the two events are
    /// distributed with this as payload; a bound element first clears the player's current cannon.
    /// Otherwise the element hides itself and spawns the box effect 1 unit toward the camera, under
    /// the same parent.
    /// </summary>
    protected virtual void m_callBackCollider(Collider collider)
    {
        m_isOnTriggerProcess = true;      
        if(!ModuleManager.GetGameDataModule().IsSpring || isSprintCatchRole == true)
        {
            if(isSprintCatchRole == true)
            {
                PlayerController.instance.SetCurrCannonNull();
            }
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(4, this));
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(28, this));
        }
        else
        {
            //非绑定模式 将该对象隐藏
            this.gameObject.SetActive(false);
            GameObject objBox = PoolManager.instance.poolEffect.DoSpawnNew(GetBoxEffect(), null, 2).gameObject;
            objBox.transform.position = this.gameObject.transform.position + new Vector3(0f, 0f, -1f);
            objBox.transform.parent = this.gameObject.transform.parent;
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
        }
    }

    /// <summary>
    /// Runs the catch path without a collider; the handler never reads its argument.
    /// </summary>
    public void TestAccept()
    {
        m_callBackCollider(null);
    }

    /// <summary>
    /// A bound element that is still active breaks apart at the ladder target, the same way an
    /// unbound one does when caught.
    /// </summary>
    public void e_ArriveLadderTarget(object mValue)
    {
        if (this.gameObject.activeSelf && isSprintCatchRole == true)
        {
            this.gameObject.SetActive(false);
            GameObject objBox = PoolManager.instance.poolEffect.DoSpawnNew(GetBoxEffect(), null, 2).gameObject;
            objBox.transform.position = this.gameObject.transform.position + new Vector3(0f, 0f, -1f);
            objBox.transform.parent = this.gameObject.transform.parent;
            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
        }
    }

    public void e_PlayerEMISSION(object mValue)
    {
        this.clear();
    }

    /// <summary>
    /// Applies m_initAngle as a local rotation after the given one. With the default zero angle the
    /// rotation comes back unchanged.
    /// </summary>
    public Quaternion AxialEuler(Quaternion rotation)
    {
        return rotation * Quaternion.Euler(m_initAngle);
    }

    public void DestroyLocal()
    {

        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// Prevents BombCountDown from scheduling twice; clear and PauseClearBomb reset it.
    /// </summary>
    [SerializeField]
    bool isInvokeBomb = false;         //是否已经开始计时 , 用于判断是否需要清理计时器
    [SerializeField]
    bool isBeforBombShrink = false;
    bool isInit = false;
    /// <summary>
    /// Schedules BeforBombShrink by name after the configured delay.
    /// </summary>
    public void BombCountDown()
    {

        if (isInvokeBomb == false)
        {
            Invoke("BeforBombShrink", ModuleManager.GetGameDataModule().getConfigData().beforBombShrinkTime);
            isInvokeBomb = true;
        }
    }

    public void BeforBombShrink()
    {
    }

    protected void CreateGunMuzzleEffect()
    {
    }

    /// <summary>
    /// Needs m_animator to be set. It restores the animator speed, spawns "Effect_Boom" as a child
    /// 1 unit toward the camera, hides the barrel and shows the respawn view as a death. It then
    /// sends the level death reports, with "XXX" replaced by the level name or chapter ID,
    /// distributes a DELAY_OVER event and cancels any pending BombShink.
    /// </summary>
    public void BombShink()
    {
        Debug.Log("bomb name = " + this.gameObject.name);
        Debug.Log("BombShink");
        m_animator.speed = m_AnimatorSpeed * 1f;
        m_BombEffect = PoolManager.instance.poolEffect.DoSpawnNew("Effect_Boom", null, 2).gameObject;
        m_BombEffect.transform.parent = this.gameObject.transform;
        m_BombEffect.transform.localPosition = new Vector3(0, 0, -1);
        m_BombEffect.transform.localRotation = Quaternion.identity;
        m_barrel.SetActive(false);
        //奖炮弹藏起来，更换爆炸特效
        ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.ShowRespawn(PlayerType.DEATH);


        //友盟上报信息
        if (PlayerController.instance.currLevel != null)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Level_XXX_Dead.Replace("XXX", PlayerController.instance.currLevel.name), "2");
            if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Dead.Replace("XXX", ModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID.ToString()), "2");
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_" + "2" + "_" + PlayerController.instance.PlayerDistance());
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_" + "2" + "_" + PlayerController.instance.PlayerDistance());
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu_wujindu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu_wujindu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
            }
        }

        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(2, OverType.DELAY_OVER));
        CancelInvoke("BombShink");
        if (GameLauncher.instance.isDebugCannon && debugCannon != null)
        {
            debugCannon.cantUpdate = true;
        }
    }

    /// <summary>
    /// Resets per-use state on every enable and shows the barrel again, which BombShink hides.
    /// </summary>
    public virtual void OnEnable()
    {
        m_isOnTriggerProcess = false;
        m_isPause = false;
        this.ResetData();
        ViewTools.setGameObjectActive(m_barrel, true);
        DoWaitPlay();
        StartCoroutine(YieldSafe());
    }

    /// <summary>
    /// After 0.1 s, in safe-cannon mode and except for BoomStaticAutoLaunch, any existing safe-base
    /// effect is returned to the pool and a fresh one is spawned under the barrel, or under this
    /// transform when there is no barrel. It is initialised with whether the safe animation still
    /// has to play.
    /// </summary>
    IEnumerator YieldSafe()
    {
        yield return new WaitForSeconds(0.1f);
        if(!(this is BoomStaticAutoLaunch)&& ModuleManager.GetGameDataModule() != null && ModuleManager.GetGameDataModule().IsSafeCannon)
        {
            if(m_EffectSafe != null)
            {
                PoolManager.instance.poolEffect.DoDeSpawn(m_EffectSafe.transform);
                m_EffectSafe = null;
            }
            if (m_EffectSafe == null)
            {
                m_EffectSafe = PoolManager.instance.poolEffect.DoSpawnNew("Effect_dizuo", ((m_barrel != null) ? (m_barrel.transform) : (transform)), 0).GetComponent<Effect_Safe>();
                m_EffectSafe.OnInitSafe(!ModuleManager.GetGameController.isPlaySafeCannon);
            }
        }
    }

    private void DoWaitPlay()
    {
        StartCoroutine(WaitPlay());
    }

   

    /// <summary>
    /// Waits until the end of the frame before starting automatic motion.
    /// </summary>
    IEnumerator WaitPlay()
    {
        yield return new WaitForEndOfFrame();
        if(m_automatically)
        {
            BoomPerformance();
        }

    }

    public abstract void BoomPerformance();
    public abstract void StopPlay();
    public abstract float GetCurrentAngle();
    public abstract void SetCurrentAngle(float angle);
    /// <summary>
    /// Switching to EMPTY turns trigger listening back on, except for BoomRod, where SwitchBoomType
    /// returns early.
    /// </summary>
    public virtual void OnDisable()
    {
        m_isOnTriggerProcess = false;
        SwitchBoomType(BoomType.EMPTY_TYPE);
        if(m_EffectSafe != null)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(m_EffectSafe.transform);
            m_EffectSafe = null;
        }
    }
    /// <summary>
    ///  开始的时候 过关条件进度 炮筒速度闭锁
    /// </summary>
    public void changeAnimatorSpeed()
    {
        // Triples the captured speed; clear, BombShink and On_Refresh_SpeedSlow put it back.
        m_animator.speed = 3 * m_AnimatorSpeed * 1f;
    }
    public void clear()
    {

        // Unity's overloaded equality makes a destroyed component compare equal to null, so late
        // event or coroutine calls stop here.
        if (this == null)
            return;

        isInvokeBomb = false;
        isBeforBombShrink = false;


        if (this.IsInvoking("BeforBombShrink"))
            this.CancelInvoke("BeforBombShrink");
        if (this.IsInvoking("BombShink"))
            this.CancelInvoke("BombShink");

        if (m_animator != null)
        {
            m_animator.speed = m_AnimatorSpeed * 1f;
        }

        if (this.IsInvoking("changeAnimatorSpeed"))
            this.CancelInvoke("changeAnimatorSpeed");
    }
    /// <summary>
    /// Like clear, but leaves the animator speed and the changeAnimatorSpeed invoke alone.
    /// </summary>
    public void PauseClearBomb()
    {
        if (this.IsInvoking("BeforBombShrink"))
            this.CancelInvoke("BeforBombShrink");
        if (this.IsInvoking("BombShink"))
            this.CancelInvoke("BombShink");
        isInvokeBomb = false;
        isBeforBombShrink = false;
    }

    public void PauseReturn()
    {
        // Reloading through SwitchBoomType can start the bomb countdown again under OnFull's
        // rules.
        this.SwitchBoomType(BoomType.FULL_TYPE);
        this.PlayAnimation("idle");
    }
    public void JumpReset()
    {
        this.SwitchBoomType(BoomType.EMPTY_TYPE);
        this.PlayAnimation("idle");

    }

    /// <summary>
    /// Only active elements that have a safe effect play its animation.
    /// </summary>
    private void On_RefreshSafeAnimation(object mValue)
    {
        if (gameObject.activeSelf && m_EffectSafe != null)
        {
            m_EffectSafe.PlayAni();
        }
    }
    private void On_Refresh_SpeedSlow(object mValue)
    {
        m_animator.speed = m_AnimatorSpeed * 1f;
    }

    /// <summary>
    /// The safe effect goes back to the pool before the base recovery runs. In jsonMapTest mode the
    /// player binding is also cleared.
    /// </summary>
    public override void OnRecovery()
    {
        if(m_EffectSafe != null)
        {
            m_EffectSafe.OnRecovery();
            PoolManager.instance.poolEffect.DoDeSpawn(m_EffectSafe.transform);
            m_EffectSafe = null;
        }
        if (GameLauncher.instance.jsonMapTest)
            isSprintCatchRole = false;
        base.OnRecovery();
    }

    void OnDestroy()
    {
        EventRegistrar.Builder.RemoveObject(EventNameList.e_PlayerEMISSION, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.e_ArriveLadderTarget, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.OnPlayerDeath, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.e_PausePlayer, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.On_RefreshSafeAnimation, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.On_PauseCannon, this);
    }

    public void OnTriggerEvent(object mValue)
    {
        // mValue must be a ZS_EVENTDATA, or the as-cast yields null and reading its id throws. Ids
        // with no case are ignored.
        ZS_EVENTDATA eventdata = mValue as ZS_EVENTDATA;
        switch (eventdata.m_eventId)
        {
            case 2164:
                e_PlayerEMISSION(eventdata.m_eventObject);
                break;
            case 2160:
                e_ArriveLadderTarget(eventdata.m_eventObject);
                break;
            case 2149:
                OnPlayerDeath(eventdata.m_eventObject);
                break;
            case 2159:
                e_PausePlayer(eventdata.m_eventObject);
                break;
            case 2178:
                e_PauseCannon(eventdata.m_eventObject);
                break;
            case 2174:
                On_RefreshSafeAnimation(eventdata.m_eventObject);
                break;
            case 2175:
                On_Refresh_SpeedSlow(eventdata.m_eventObject);
                break;
        }
    }

    /// <summary>
    /// Turns off automatic motion, so exported data comes only from tweens and BoomPerformance is
    /// not started on the next enable.
    /// </summary>
    public override void OnReset()
    {
        m_automatically = false;
    }
    #endregion
}
