/*
 * Implements a pickup that is either a star worth one to three points or, in infinite matches, a
 * random power-up prop. OnEnable picks the type and, for stars, rolls a level from the player's
 * distance after the frame ends. The trigger callback from the base class then awards points or
 * registers a buff, plays an effect and a sound, and deactivates the object after two seconds. The
 * pickup also listens for double-gold and slowdown events to toggle actionDoubleGold and keep
 * animator speeds in step with the game speed. While the spring flag is set, it pulls itself
 * toward x = 0.
 */
using UnityEngine;
/// <summary>
/// 遇到触发器，金币消失动画，粒子动画都播放一次
/// </summary>
public class ObstacleGold : ObstacleBase {

    /// <summary>
    /// 默认金币
    /// </summary>
    [SerializeField]
    private PropObstacleType propType = PropObstacleType.star;

    public ObstacleGold() : base() { }

    public override int GetSubType()
    {
        return 2;
    }



    /// <summary>
    /// Picks the model name from how many MeshFilters the object and its children hold, one, two or
    /// three; any other count gives an empty string.
    /// </summary>
    protected string GetModelNameUnity()
    {

        MeshFilter[] meshFilters = gameObject.GetComponentsInChildren<MeshFilter>();
        if (meshFilters.Length > 0)
        {
            if (meshFilters.Length == 1)
            {
                return "Stars";
            }
            if (meshFilters.Length == 2)
            {
                return "Stars_1";
            }
            if (meshFilters.Length == 3)
            {
                return "Stars_2";
            }

        }

        return string.Empty;
    }

    public override string GetModelName()
    {
        return GetModelNameUnity();
    }




    private GameDataModule GetGameDataModule()
    {
        return ModuleManager.GetGameDataModule();
    }


    /// <summary>
    /// The points given by a star pickup are (int)starLevel, doubled while double gold is on.
    /// </summary>
    private StarLevel starLevel = StarLevel.one;//默认1星

	/// <summary>
	/// Set in Awake from the child ObstacleObj/jinbi when that child exists; it is shown for
	/// one-star pickups and serves as the anchor for prop models.
	/// </summary>
	public GameObject starObj;//默认

    /// <summary>
    /// Spawned from the effect pool the first time a two-star level is rolled, then reused on later
    /// activations.
    /// </summary>
    private GameObject starobj_2;

    /// <summary>
    /// Spawned the same way as starobj_2, the first time a three-star level is rolled.
    /// </summary>
    private GameObject starobj_3;

    /// <summary>
    /// Prop model instantiated for types other than star; it is destroyed on the next OnEnable and
    /// on pickup.
    /// </summary>
    private GameObject propObj;

    /// <summary>
    /// Only cleared and tested in this class; while it is null, turning double gold on may call
    /// actionDoubleGold(true).
    /// </summary>
    private Animator m_Gold_Double;

    /// <summary>
    /// When true, OnEnable does not replace propType with a random prop.
    /// </summary>
    public bool NotChange = false;
    /// <summary>
    /// When true, OnEnable keeps the current propType instead of resetting it to star, and a sprint
    /// pickup also sends e_PausePlayer with false.
    /// </summary>
    public bool isLadderArrive = false;


    [SerializeField]
    private Animator[] m_animators;


    public override void Awake()
    {
        base.Awake();

        m_IsCanCrushed = true;

        if (this.transform.Find("ObstacleObj/jinbi")!=null)
        {
            starObj = this.transform.Find("ObstacleObj/jinbi").gameObject;
            // Effect_DoubleGold is added after the frame ends rather than during Awake.
            DoWaitPlay(() =>
            {
                starObj.AddComponent<Effect_DoubleGold>();
            });
        }


        // The listener is removed in OnDestroy; when the data module exists, the current
        // double-gold state is applied right away.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshDoubleGold, e_RefreshDoubleGold);
        if (ModuleManager.GetGameDataModule() != null)
        {
            e_RefreshDoubleGold(ModuleManager.GetGameDataModule().IsDoubleGold);
        }
        m_animators = GetComponentsInChildren<Animator>();
        // Speed-slow events arrive through OnTriggerEvent, which forwards them to
        // On_Refresh_SpeedSlow.
        EventRegistrar.Builder.RegistrarObject(EventNameList.On_Refresh_SpeedSlow, this);



    }

    public override void OnEnable()
    {
        base.OnEnable();

        // Each activation resets the pickup to a star unless isLadderArrive is set.
        if (!isLadderArrive)
        {
            propType = PropObstacleType.star;
        }
        


        // Removes a prop model left over from the previous use.
        if (propObj != null)
        {
            Destroy(propObj);
            propObj = null;
        }


        ViewTools.setGameObjectActive(starObj, true);



        // In infinite matches a random prop replaces the type unless NotChange is set.
        if (BuffController.instance!=null && !NotChange && ModuleManager.GetGameController.m_mathchType == MatchType.Infinite)
        {
            propType = BuffController.instance.DoRandomProp();
        }

        // A prop hides the star and shows a prefab loaded from GamePrefab/GamePre/GameObs/Prop_
        // plus the enum name, for example Prop_doubleScore; it ends up beside the star, or under
        // this object when there is no star.
        if (propType!=PropObstacleType.star)
        {
            propObj = GameObject.Instantiate(LoadController.Load<GameObject>( string.Format("GamePrefab/GamePre/GameObs/Prop_{0}",propType,""+this.ToString())));
            if (starObj!=null)
            {
                starObj.SetActive(false);
                propObj.transform.parent = starObj.transform;
                propObj.transform.localPosition = Vector3.zero;
            }

            if (starObj != null)
            {
                propObj.transform.parent = starObj.transform.parent;
            }
            else
            {
                propObj.transform.parent = this.transform;
            }
        }
        else
        {
            // A star rolls its level after the frame ends, then has the double-gold state applied
            // again.
            DoWaitPlay(() =>
            {
                DoStarRandomLevel();
                if (ModuleManager.GetGameDataModule() != null)
                {
                    e_RefreshDoubleGold(ModuleManager.GetGameDataModule().IsDoubleGold);
                }
            });
        }

        // Animators run at the global speed multiplier; On_Refresh_SpeedSlow applies it again when
        // the speed changes.
        for (int i = 0; i < m_animators.Length; i++)
        {
            m_animators[i].speed = ZSController.speedMultiply;
        }


    }

    /// <summary>
    /// Leaves without changes when there is no game controller; otherwise it hides every star
    /// variant before rolling.
    /// </summary>
    private void DoStarRandomLevel()
    {
        if (ModuleManager.GetGameController == null)
        {
            return;
        }
        float distance = ModuleManager.GetGameController.GetPlayerDistance();
        starObj.SetActive(false);
        if (starobj_2)
        {
            starobj_2.SetActive(false);
        }
        if (starobj_3)
        {
            starobj_3.SetActive(false);
        }
        
        // Below distance 30 the star is always one-star. Below 60 there is a 1% roll for three
        // stars and then a separate 30% roll for two, so two stars come up 0.99 × 0.30 = 29.7% of
        // the time. From 60 on the three-star chance is 10%, which makes two stars 0.90 × 0.30 =
        // 27%.
        if (distance < 30)
        {
            starLevel = StarLevel.one;
        }
        else if (distance < 60)
        {
            // The integer Random.Range excludes the upper bound 100, so "< 1" is one chance in
            // 100.
            if (Random.Range(0, 100) < 1)
            {

                starLevel = StarLevel.three;
                if (starobj_3 == null)
                {
                    // The variant is spawned under ObstacleObj and kept hidden until the switch
                    // below shows the rolled level.
                    starobj_3 = PoolManager.instance.poolEffect.DoSpawn("Effect_StarsLevel3", this.transform.Find("ObstacleObj")).gameObject;
                    starobj_3.SetActive(false);
                }
            }
            else if (Random.Range(0, 100) < 30)
            {
                starLevel = StarLevel.two;
                if (starobj_2 == null)
                {
                    starobj_2 = PoolManager.instance.poolEffect.DoSpawn("Effect_StarsLevel2", this.transform.Find("ObstacleObj")).gameObject;
                    starobj_2.SetActive(false);
                }
            }
            else
            {
                starLevel = StarLevel.one;
            }
        }
        else
        {
            if (Random.Range(0, 100) < 10)
            {
                starLevel = StarLevel.three;
                if (starobj_3 == null)
                {
                    starobj_3 = PoolManager.instance.poolEffect.DoSpawn("Effect_StarsLevel3", this.transform.Find("ObstacleObj")).gameObject;
                    starobj_3.SetActive(false);
                }
            }
            else if (Random.Range(0, 100) < 30)
            {
                starLevel = StarLevel.two;
                if (starobj_2 == null)
                {
                    starobj_2 = PoolManager.instance.poolEffect.DoSpawn("Effect_StarsLevel2", this.transform.Find("ObstacleObj")).gameObject;
                    starobj_2.SetActive(false);
                }

            }
            else
            {
                starLevel = StarLevel.one;
            }
        }

        // Shows only the variant for the rolled level.
        switch (starLevel)
        {
            case StarLevel.one:
                starObj.SetActive(true);
                break;
            case StarLevel.two:
                starobj_2.SetActive(true);
                break;
            case StarLevel.three:
                starobj_3.SetActive(true);
                break;
        }
    }


    /// <summary>
    /// Empty because a pickup reacts to trigger entry in m_callBackCollider, not to collisions.
    /// </summary>
    public override void OnCollisionRegister(Collision collision)
    {

    }

	protected override void m_callBackCollider (Collider collider)
	{
        base.m_callBackCollider(collider);


        // Stopping the tween and turning off the colliders first means further trigger entries
        // cannot repeat the pickup while the effect plays.
        Pause();
        SetCollidersEnabled(false);
        SetRenderersEnabled(false);






        // A pooled pickup effect, placed one unit toward negative z and parented to this object.
        GameObject effect = PoolManager.instance.poolEffect.DoSpawnNew("Effect_Gold", null, 2).gameObject;
        effect.transform.position = this.gameObject.transform.position + new Vector3(0, 0, -1);
        effect.transform.parent = this.gameObject.transform;




        switch (propType)
        {
            case PropObstacleType.star:
                // For example, a star level worth 2 with double gold on gives 4 points. The new
                // gold total and the new star count are sent as events, and a floating score with
                // the points is shown at the moving object.
                int point = ModuleManager.GetGameDataModule().IsDoubleGold ? 2 * (int)starLevel : (int)starLevel;
                int totle = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).GoldCount + point;
                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventNameType.e_GetSttarPoint, totle));
                int returnStarCount = LocalDatabase.StarCount + point;
                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventNameType.e_GetReturnSttarPoint, returnStarCount));
                ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)EventNameType.e_WaftingScoreEvent, new WaftingScoreData(this.m_obstacleObject, point.ToString())));
                break;
            case PropObstacleType.doubleScore:
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.doubleScore);
                UmengUtils.m_builder.SendMessageByID(GAEventType.Item_DoubleScore);
                break;
            case PropObstacleType.doubleStar:
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.doubleGold);
                UmengUtils.m_builder.SendMessageByID(GAEventType.Item_DoubleGold);
                break;
            case PropObstacleType.shiled:
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister,BuffType.shield);
                UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Shield);
                break;
            case PropObstacleType.sprint:
                // A sprint pickup clears the data module's spring flag before registering the
                // sprint buff.
                ModuleManager.GetGameDataModule().SetIsSpring(false);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.sprint);
                UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Dash);
                if (isLadderArrive)
                {
                    EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PausePlayer, false);
                }
                break;
            case PropObstacleType.Line:
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.Line);
                UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Dash);
                break;
        }


        // Removes the prop model so it does not stay visible after pickup.
        if (propObj!=null)
        {
            Destroy(propObj);
            propObj = null;
        }

        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/jinbi1", 4f);
        // Returns the double-gold effect to the pool before DestroyLocal deactivates the object
        // two seconds later.
        this.DespawnEffect();
        DestroyLocal(2);
        // Hides every star variant immediately, whichever level was shown.
        starObj.SetActive(false);
        if (starobj_2!=null)
        {
            starobj_2.SetActive(false);
        }
        if (starobj_3!=null)
        {
            starobj_3.SetActive(false);
        }
    }

    private void Update()
    {
        // While the spring flag is set and this pickup is less than 10 units above the player in y
        // (or anywhere below), x eases toward 0 by a factor of ten times the frame time each
        // frame.
        if (ModuleManager.GetGameDataModule().IsSpring)
        {
            if ((this.transform.position.y - PlayerController.instance.transform.position.y) < 10)
            {
                this.transform.position = Vector3.Lerp(this.transform.position, new Vector3(0, this.transform.position.y, this.transform.position.z), Time.deltaTime * 10);
            }
        }

    }

    /// <summary>
    /// 更新金币刷新
    /// </summary>
    /// <param name="mValue"></param>
    private void e_RefreshDoubleGold(object mValue)
    {
        // Inactive pickups ignore the event.
        if (!this.gameObject.active)
        {
            return;
        }

        // Turning double gold on calls the callback only for star pickups that have a star object
        // and no m_Gold_Double; turning it off always calls it with false.
        bool mIsDouble=(bool)mValue;
        if (mIsDouble)
        {
            if (m_Gold_Double == null)
            {
                if (starObj!=null&&propType==PropObstacleType.star)
                {
                    if (actionDoubleGold!=null)
                    {
                        actionDoubleGold(true);
                    }
                }
            }
        }
        else
        {
            if (actionDoubleGold!=null)
            {
                actionDoubleGold(false);
            }
        }

    }

    /// <summary>
    /// 使用双倍星星的回调
    /// </summary>
    public System.Action<bool> actionDoubleGold;

    /// <summary>
    /// Reports double gold as off whenever the pickup is disabled, including after DestroyLocal.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        if (actionDoubleGold!=null)
        {
            actionDoubleGold(false);
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Removes the listeners added in Awake, then returns any double-gold effect to the pool.
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_RefreshDoubleGold, e_RefreshDoubleGold);
        EventRegistrar.Builder.RemoveObject(EventNameList.On_Refresh_SpeedSlow, this);

        DespawnEffect();
        
    }
    /// <summary>
    /// Turns the effect's renderers back on before returning it to the pool, so the next user gets
    /// it visible, then drops the reference.
    /// </summary>
    private void DespawnEffect()
    {
        if (m_Gold_Double != null)
        {
            var mTransform = m_Gold_Double.transform;
            var renders = mTransform.gameObject.GetComponentsInChildren<Renderer>();
            foreach (var v in renders)
            {
                v.enabled = true;
            }
            PoolManager.instance.poolEffect.DoDeSpawn(m_Gold_Double.transform);
            m_Gold_Double = null;
        }
    }


    private void On_Refresh_SpeedSlow(object mValue)
    {
        bool hasSlow = (bool)mValue;
        // Sets every cached animator to the current ZSController.speedMultiply while the object is
        // active.
        if (this.gameObject.activeSelf)
        {
            for (int i = 0; i < m_animators.Length; i++)
            {
                m_animators[i].speed = ZSController.speedMultiply;
            }
        }
    }

    public override void OnTriggerEvent(object mValue)
    {
        // The base method handles the pause event; this override adds the speed-slow id.
        base.OnTriggerEvent(mValue);

        ZS_EVENTDATA mData = mValue as ZS_EVENTDATA;
        switch (mData.m_eventId)
        {
            case (int)EventNameType.On_Refresh_SpeedSlow:
                {
                    this.On_Refresh_SpeedSlow(mData.m_eventObject);
                }
                break;
        }
    }

}
