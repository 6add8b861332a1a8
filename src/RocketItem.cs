/*
 * Rocket entry or exit point. Awake hooks the child collider's trigger to TriggerEnter, and the
 * base Awake and Start are not called. A trigger from an object tagged EnterRocket dispatches
 * RocketReady and hides the rocket model. One tagged ExitRocket dispatches RocketExit and passes
 * the parent MapElement to GetRocketEndMap. Ten frames after each enable the model is shown again,
 * unless this item's own collider is tagged ExitRocket.
 */
using UnityEngine;
using KEngine;

/// <summary>
/// 火箭
/// </summary>
public class RocketItem : ObstacleBase
{
    public Collider _collider;
    public GameObject rocketObj;

    public override void Awake()
    {
        _collider = transform.GetComponentInChildren<Collider>();
        // Without a collider, no trigger is registered and the item does nothing on contact.
        if (_collider != null)
        {
            m_collisionRegister = BoomOnTriggerController.Instance(_collider.gameObject);
            m_collisionRegister.TriggerEnterBack = TriggerEnter;
        }
    }

    protected override void Start()
    {

    }

    public override void OnEnable()
    {
        // The model is first shown, then hidden again in the same callback when this item's
        // collider is an exit point.
        KAsync.Start().WaitForFrames(10).Then(() => { rocketObj.gameObject.SetActive(true); if (_collider != null && _collider.tag == "ExitRocket") { rocketObj.gameObject.SetActive(false); } });
       
    }
    /// <summary>
    /// 触发火箭给予的效果
    /// </summary>
    /// <param name="other"></param>
    void TriggerEnter(Collider other)
    {
        if (other.tag == "EnterRocket")
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(3, PlayerType.RocketReady));
            rocketObj.gameObject.SetActive(false);
        }
        else
        if (other.tag == "ExitRocket")
        {
            ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(3, PlayerType.RocketExit));
          // Requires the direct parent to carry the MapElement passed here.
          ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetRocketEndMap(transform.parent.GetComponent<MapElement>());
        }
    }

    public override void OnCollisionRegister(Collision collision)
    {

    }
    /// <summary>
    /// 获取子类型
    /// 
    /// //默认0
    /// </summary>
    public override int GetSubType()
    {
        return 6;
    }

    public override string GetModelName()
    {
        return "ObstacleRocket";
    }

}
