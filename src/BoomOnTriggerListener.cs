/*
 * Relays Unity's collision-enter and trigger-enter messages on its GameObject to delegate fields
 * that other code assigns. Builder returns the existing component or adds one, so repeated calls
 * on the same object share one listener and its callbacks.
 */
using UnityEngine;

/// <summary>
/// 接收自身的碰撞/触发消息, 转给设置的回调 (回调为空时不转)
/// </summary>
public class BoomOnTriggerListener : MonoBehaviour
{
    public delegate void OnCollisionEnterBack(Collision collision);

    public delegate void OnTriggerEnterBack(Collider collider);

    public OnCollisionEnterBack m_onCollisionEnter;

    /// <summary>
    /// Assigning with = replaces any earlier callback; use += to add another one.
    /// </summary>
    public OnTriggerEnterBack m_onTrightEnter;

    /// <summary>
    /// 物体上已有时复用, 否则添加
    /// </summary>
    public static BoomOnTriggerListener Builder(GameObject targetObj)
    {
        BoomOnTriggerListener result = targetObj.GetComponent<BoomOnTriggerListener>();
        if (result == null)
        {
            result = targetObj.AddComponent<BoomOnTriggerListener>();
        }
        return result;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (m_onCollisionEnter != null)
        {
            m_onCollisionEnter(collision);
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (m_onTrightEnter != null)
        {
            m_onTrightEnter(collider);
        }
    }
}
