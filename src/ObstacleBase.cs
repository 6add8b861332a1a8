/*
 * Provides the shared behaviour of level obstacles: it turns tween setups found on child
 * components into JSON for position, rotation and scale, drives an optional iTween back-and-forth
 * movement between two transforms, and reacts to a pause event. Awake caches child colliders,
 * child renderers and the default local position, then registers for the pause event. Start hooks
 * the first child collider's collision and trigger callbacks to the subclass handlers. OnEnable
 * shows the obstacle again on re-activation, resets its position and, after the frame ends, starts
 * the movement loop when m_automatically is set. Subclasses hide the obstacle on impact with
 * SetCollidersEnabled and SetRenderersEnabled, then deactivate it later through DestroyLocal.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// obstacle障碍物父类
/// </summary>
public abstract class ObstacleBase : ElementObject,IEventObject
{
    /// <summary>
    /// Exposed through GetIsCanCrushed; false here, and subclasses set it to true in their Awake.
    /// </summary>
    protected bool m_IsCanCrushed = false;
    /// <summary>
    /// Filled in Awake with every Collider on this object and its children; SetCollidersEnabled
    /// toggles them together.
    /// </summary>
    public Collider[] m_colliders;

    /// <summary>
    /// Filled in Awake the same way as m_colliders and toggled by SetRenderersEnabled.
    /// </summary>
    public Renderer[] m_renderers;


    /// <summary>
    /// Helper attached to the first child collider in Start; it forwards collision enter to
    /// OnCollisionRegister and trigger enter to m_callBackCollider.
    /// </summary>
    protected BoomOnTriggerController m_collisionRegister;

    /// <summary>
    /// The object iTween moves between m_startTransform and m_endTransform; Pause and the reset
    /// methods look for the iTween component on or under it.
    /// </summary>
    public GameObject m_obstacleObject;

    public Transform m_startTransform;

    public Transform m_endTransform;

    /// <summary>
    /// Local position captured in Awake and reapplied on every OnEnable, so a reused obstacle
    /// returns to the spot where it was placed.
    /// </summary>
    private Vector3 m_DefaultPosition; 



    /// <summary>
    /// Easing for the leg toward m_endTransform; m_toStartEaseType is used for the return leg.
    /// </summary>
    public iTween.EaseType m_toEndEaseType = iTween.EaseType.linear;

    public iTween.EaseType m_toStartEaseType = iTween.EaseType.linear;

    /// <summary>
    /// Passed to iTween as "speed", so the duration of each leg follows the distance between the
    /// two transforms rather than a fixed time.
    /// </summary>
    public float m_toStartSpeed = 10;

    public float m_toEndSpeed = 10;

    /// <summary>
    /// When true, OnEnable snaps the moving object to the start and begins the endless
    /// ToEnd/ToStart loop; OnReset clears it.
    /// </summary>
    public bool m_automatically = false;

    /// <summary>
    /// The last iTween found on m_obstacleObject by e_PausePlayer; it is serialized, so it can be
    /// inspected in the editor.
    /// </summary>
    [SerializeField]
    private iTween currentTween;

    /// <summary>
    /// True only until the first OnEnable, so the first activation leaves colliders and renderers
    /// as they are, and later activations turn them back on after an impact hid them.
    /// </summary>
    private bool isInit=true;


    /// <summary>
    /// Called through the collision helper when a collision enters the first child collider; each
    /// subclass decides how to react.
    /// </summary>
    public abstract void OnCollisionRegister(Collision collision);


    /// <summary>
    /// The last value received through e_PausePlayer; OnEnable resets it to false.
    /// </summary>
    private bool isPause;

    /// <summary>
    /// 策划备用
    /// </summary>
    public TweenElement tweenElement;


    public override ElementObjectType GetElementType()
    {
        return ElementObjectType.Obstacle;
    }

    /// <summary>
    /// 获取障碍物旋转方式
    /// </summary>
    /// <returns></returns>
    public ElementData GetRotateData()
    {
        // Takes the settings from a child TweenRotation if there is one. Otherwise, for an
        // ObstacleAim with automatic aiming, it derives an equivalent z-axis tween from that
        // object's angles and speed. In any other case it returns null.
        ElementData mElementData = null;
        TweenRotation mTween = GetComponentInChildren<TweenRotation>();
        if (mTween != null)
        {
            mElementData = new ElementData();
            mElementData.from = mTween.from;
            mElementData.to = mTween.to;
            mElementData.delay = mTween.delay;
            mElementData.time = mTween.duration;
            mElementData.curve = mTween.animationCurve;
            mElementData.style = mTween.style;
            mElementData.GroupIndex = mTween.triggerGroup;
        }
        else if (this is ObstacleAim)
        {
            ObstacleAim mAim = this as ObstacleAim;
            if (mAim.m_automaticallyAim)
            {
                mElementData = new ElementData();
                // The start angle is negated into a z rotation, and angles of 360 or more are
                // clamped to a full turn; for example, m_startAngle 45 gives from.z = -45, and 400
                // gives -360.
                if (mAim.m_startAngle < 360)
                {
                    mElementData.from = Vector3.forward * mAim.m_startAngle * -1f;
                }
                else
                {
                    mElementData.from = Vector3.forward * 360 * (mAim.m_startAngle > 0 ? -1 : 1);
                }
                // A sweep shorter than a full turn in either direction becomes a PingPong between
                // the two angles; for example, start 45 and end 135 give from.z -45 and to.z -135.
                if (mAim.m_endAngle - mAim.m_startAngle < 360 && mAim.m_endAngle - mAim.m_startAngle > -360)
                {
                    mElementData.to = Vector3.forward * mAim.m_endAngle * -1f;
                    mElementData.style = UITweener.Style.PingPong;
                }
                else
                {
                    // A sweep of a full turn or more becomes a Loop of one full revolution from
                    // the start; below -360 the code adds 360, and otherwise it subtracts 360.
                    if (mAim.m_endAngle - mAim.m_startAngle < -360)
                        mElementData.to = mElementData.from + Vector3.forward * 360;
                    else
                        mElementData.to = mElementData.from + Vector3.forward * (-360);
                    mElementData.style = UITweener.Style.Loop;
                }
                // Both ends are made relative to the object's current z rotation, so the tween is
                // an offset from its placed pose; for example, from -45 and to -135 with
                // eulerAngles.z 90 become -135 and -225.
                mElementData.from = mElementData.from - Vector3.forward * mAim.transform.eulerAngles.z;
                mElementData.to = mElementData.to - Vector3.forward * mAim.transform.eulerAngles.z;
                // The duration is the angular distance divided by m_aimSpeed, rounded to two
                // decimals; for example, 90 degrees at speed 40 gives 2.25 seconds.
                mElementData.time = (float)System.Math.Round((Mathf.Abs(mElementData.to.z - mElementData.from.z) / mAim.m_aimSpeed), 2);
                // A linear curve with no delay gives a constant-speed rotation that matches the
                // duration computed above.
                mElementData.curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
                mElementData.delay = 0;
            }
        }

        return mElementData;

    }

    /// <summary>
    /// 获取障碍物的移动方式data
    /// </summary>
    /// <returns></returns>
    public ElementData GetMobileData()
    {
        ElementData mElementData = null;
        // Copies the first child TweenPosition's settings; when there is none it returns null,
        // which WritePosition turns into an empty string.
        TweenPosition mTween = GetComponentInChildren<TweenPosition>();
        if (mTween != null)
        {
            mElementData = new ElementData();
            mElementData.from = mTween.from;
            mElementData.to = mTween.to;
            mElementData.delay=mTween.delay;
            mElementData.time=mTween.duration;
            mElementData.curve = mTween.animationCurve;
            mElementData.style = mTween.style;
            mElementData.GroupIndex = mTween.triggerGroup;
        }

        return mElementData;


    }

    /// <summary>
    /// 获取障碍物缩放data
    /// </summary>
    /// <returns></returns>
    public ElementData GetScaleData()
    {
        ElementData mElementData = null;
        // Same copy as GetMobileData, taken from the first child TweenScale.
        TweenScale mTween = GetComponentInChildren<TweenScale>();
        if (mTween != null)
        {
            mElementData = new ElementData();
            mElementData.from = mTween.from;
            mElementData.to = mTween.to;
            mElementData.delay = mTween.delay;
            mElementData.time = mTween.duration;
            mElementData.curve = mTween.animationCurve;
            mElementData.style = mTween.style;
            mElementData.GroupIndex = mTween.triggerGroup;
        }
        return mElementData;
    }

    public override string WritePosition()
    {
        // Serializes with Unity's JsonUtility; an empty string means the obstacle has no tween of
        // this kind, and WriteRotation and WriteScale follow the same rule.
        ElementData mElementData = GetMobileData();
        if (mElementData!=null)
        {
            return JsonUtility.ToJson(mElementData);
        }

        return string.Empty;
    }

    public override string WriteRotation()
    {
        ElementData mElementData = GetRotateData();
        if (mElementData != null)
        {
            return JsonUtility.ToJson(mElementData);
        }

        return string.Empty;

    }

    public override string WriteScale()
    {
        ElementData mElementData = GetScaleData();
        if (mElementData != null)
        {
            return JsonUtility.ToJson(mElementData);
        }

        return string.Empty;
    }

    public bool GetIsCanCrushed
    {
        get
        {
            return m_IsCanCrushed;
        }
    }

    /// <summary>
    /// Moves m_obstacleObject to m_endTransform at m_toEndSpeed and, on completion, calls ToStart
    /// by name on this object; ToStart calls ToEnd back, so the two legs alternate until the iTween
    /// is stopped or destroyed.
    /// </summary>
    protected virtual void ToEnd()
    {
        iTween.MoveTo(this.m_obstacleObject, iTween.Hash("position", m_endTransform, "speed", m_toEndSpeed, "easetype", m_toEndEaseType, "oncompletetarget", this.gameObject, "oncomplete", "ToStart"));
    }


    protected virtual void ToStart()
    {
        // The oncomplete target is looked up by name, so renaming ToEnd or ToStart breaks the loop
        // without any compile error.
        iTween.MoveTo(this.m_obstacleObject, iTween.Hash("position", m_startTransform, "speed", m_toStartSpeed, "easetype", m_toStartEaseType, "oncompletetarget", this.gameObject, "oncomplete", "ToEnd"));
    }

    public virtual void Pause()
    {
        if (m_obstacleObject != null)
        {
            // Stops and removes the iTween on the moving object, so the ToEnd/ToStart chain cannot
            // continue; it does nothing when no tween is present.
            iTween tween = m_obstacleObject.gameObject.GetComponent<iTween>();
            if (tween != null) {
                iTween.Stop(m_obstacleObject);
                Destroy(tween);
            }
        }
    }


    public virtual void Awake()
    {
        // Cached once here, so children added later are not affected by SetCollidersEnabled or
        // SetRenderersEnabled.
        m_colliders = this.gameObject.GetComponentsInChildren<Collider>();
        m_renderers = this.gameObject.GetComponentsInChildren<Renderer>();

        m_DefaultPosition = this.transform.localPosition;

        // Registers for the pause event; OnTriggerEvent dispatches it by event id, and OnDestroy
        // removes the registration.
        EventRegistrar.Builder.RegistrarObject(EventNameList.e_PausePlayer, this);

    }



    public virtual void e_PausePlayer(object mValue)
    {
        // mValue must be a boxed bool, otherwise the cast throws; true disables the moving
        // object's iTween, and false enables it again.
        isPause = (bool)mValue;
        // Only an active object touches its iTween; the tweenElement below is stopped or replayed
        // either way.
        if (this.gameObject.activeSelf)
        {
            if (m_obstacleObject != null)
            {
                currentTween = m_obstacleObject.GetComponent<iTween>();
            }
            // When m_obstacleObject is null, the tween found by an earlier call is the one
            // toggled.
            if (currentTween != null)
            {
                currentTween.enabled = !isPause;

            }

        }
        if (isPause)
        {
            // Stops or replays the tweenElement tweens triggered on open, and keeps whatever
            // ViewTools returns.
            tweenElement = ViewTools.StopTween(tweenElement, transform, TweentriggerType._onOpen, 0);
        }
        else
        {
            tweenElement = ViewTools.PlayForwardAsType(tweenElement, transform, TweentriggerType._onOpen, 0);
        }
    }

    /// <summary>
    /// Trigger hook for subclasses; it is empty here.
    /// </summary>
    protected virtual void m_callBackCollider(Collider collider)
    {

    }


    protected virtual void Start()
    {
        // Only the first collider found gets the helper on its GameObject; collisions on colliders
        // of other child objects do not reach OnCollisionRegister.
        Collider mCollider = GetComponentInChildren<Collider>();
        if (mCollider)
        {
            m_collisionRegister = BoomOnTriggerController.Instance(mCollider.gameObject);
            m_collisionRegister.CollisionEnterBack = OnCollisionRegister;
            m_collisionRegister.TriggerEnterBack = m_callBackCollider;
        }
    }

    public virtual void OnEnable()
    {
        // Impact handlers hide the colliders and renderers, so every activation after the first
        // shows them again.
        if (!isInit)
        {
            SetCollidersEnabled(true);
            SetRenderersEnabled(true);
        }
        isInit = false;
        
        isPause = false;
        // ResetToBeginning removes any leftover iTween and snaps the moving object to the start
        // before the loop restarts.
        if (m_automatically)
        {
            ResetToBeginning();
        }
        // The root returns to the local position captured in Awake.
        transform.localPosition = m_DefaultPosition;
        // Movement starts after the end of the frame, and only if the flag is set and both
        // transforms and the moving object are assigned.
        DoWaitPlay(() =>
        {
            if(m_automatically && m_startTransform && m_endTransform && m_obstacleObject)
            {
                ToEnd();
            }
        });

    }


    public void DoWaitPlay(System.Action mAction)
    {
        this.StartCoroutine(WaitPlay(mAction));
    }

    /// <summary>
    /// Runs the action once after the current frame finishes rendering; deactivating the object
    /// before then stops the coroutine, so the action never runs.
    /// </summary>
    IEnumerator WaitPlay(System.Action mAction)
    {
        yield return new WaitForEndOfFrame();
        mAction();
    }

    public virtual void OnDisable()
    {
       

    }

    protected virtual void OnDrawGizmos()
    {
        // Editor-only helper that draws the movement path when both ends are assigned.
        if (m_startTransform && m_endTransform)
        {
            Gizmos.DrawLine(m_startTransform.position, m_endTransform.position);
        }
    }


    public void SetCollidersEnabled(bool enabled)
    {
        // Acts only on the colliders cached in Awake.
        for (int i = 0; i < m_colliders.Length; i++)
        {
            m_colliders[i].enabled = enabled;
        }
    }

    public void SetRenderersEnabled(bool enabled)
    {
        for (int i = 0; i < m_renderers.Length; i++)
        {
            m_renderers[i].enabled = enabled;
        }
    }

    public void DestroyLocal(float time = 0)
    {
        // After time seconds the GameObject is deactivated rather than destroyed; a later
        // activation runs OnEnable, which shows it again.
        KEngine.KAsync.Start().WaitForSeconds(time).Then(() =>
        {
            this.gameObject.SetActive(false);
        });
    }

    public void ResetToBeginning()
    {
        // Searches this object and its children, so it finds the iTween on m_obstacleObject when
        // that object is a child.
        iTween tween = this.gameObject.GetComponentInChildren<iTween>();
        if (tween)
        {
            Destroy(tween);
        }
        if (m_obstacleObject != null && m_startTransform != null)
        {
            // Sets the world position, so the moving object lands exactly on the start transform
            // whatever its parent is.
            m_obstacleObject.transform.position = m_startTransform.position;
        }
    }

    public void ResetToEnding()
    {
        // Stops any movement and places the moving object at the end transform's world position.
        iTween tween = this.gameObject.GetComponentInChildren<iTween>();
        if (tween)
        {
            iTween.Stop(m_obstacleObject);
            Destroy(tween);
        }
        m_obstacleObject.transform.position = m_endTransform.position;
    }


    public virtual void OnDestroy()
    {
        // Removes the registration made in Awake.
        EventRegistrar.Builder.RemoveObject(EventNameList.e_PausePlayer, this);


    }


    public virtual void OnTriggerEvent(object mValue)
    {
        // Only the pause event id is handled here; subclasses call this base method and then
        // handle their own ids.
        ZS_EVENTDATA mData = mValue as ZS_EVENTDATA;
        switch (mData.m_eventId)
        {
            case (int)EventNameType.e_PausePlayer:
                {
                    e_PausePlayer(mData.m_eventObject);
                }
                break;
        }
    }

    public override void OnReset()
    {
        // Clearing the flag keeps OnEnable from restarting the movement loop.
        m_automatically = false;
    }
}
