/*
 * Forwards trigger and collision events to assignable delegates. Callers pass the collider or
 * collision to EventDistribute, and nothing is forwarded while IsListen is false or the matching
 * delegate is null.
 */
using UnityEngine;

public class BoomOnTriggerController : MonoBehaviour
{
    public delegate void OnTriggerEnterBack(Collider collider);

    public delegate void OnCollisionEnterBack(Collision collision);

    private OnTriggerEnterBack triggerEnterBack;

    private OnCollisionEnterBack collisionEnterBack;

    private bool m_isListen = true;

    public bool IsListen
    {
        get { return m_isListen; }
        set { m_isListen = value; }
    }

    public OnTriggerEnterBack TriggerEnterBack
    {
        get { return triggerEnterBack; }
        set { triggerEnterBack = value; }
    }

    public OnCollisionEnterBack CollisionEnterBack
    {
        get { return collisionEnterBack; }
        set { collisionEnterBack = value; }
    }

    /// <summary>
    /// Reuses an existing component on the object before adding one, so repeated calls share one
    /// instance and its delegates.
    /// </summary>
    public static BoomOnTriggerController Instance(GameObject targetObj)
    {
        BoomOnTriggerController result = targetObj.GetComponent<BoomOnTriggerController>();
        if (result == null)
        {
            result = targetObj.AddComponent<BoomOnTriggerController>();
        }
        return result;
    }

    public void EventDistribute(Collider collider)
    {
        if (!IsListen)
        {
            return;
        }
        if (TriggerEnterBack != null)
        {
            TriggerEnterBack(collider);
        }
    }

    public void EventDistribute(Collision collision)
    {
        if (!IsListen)
        {
            return;
        }
        if (CollisionEnterBack != null)
        {
            CollisionEnterBack(collision);
        }
    }
}
