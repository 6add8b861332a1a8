/*
 * Once given a target, moves to the target's position after all Update calls each frame and turns
 * so its up axis points along the given direction. Init clears the target and resets its local
 * placement.
 */
using UnityEngine;

/// <summary>
/// 护盾循环特效 (Effect_Shield05): 护盾破碎后离开角色, 跟随角色并朝弹开方向
/// </summary>
public class Effect_Shield : MonoBehaviour
{
    private Transform m_target;

    private Vector3 m_direction;

    /// <summary>
    /// 挂到角色上时复位
    /// </summary>
    public void Init()
    {
        m_target = null;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    public void SetEffect(Transform target, Vector3 direction)
    {
        m_target = target;
        m_direction = direction;
    }

    void LateUpdate()
    {
        if (m_target == null)
            return;
        transform.position = m_target.position;
        if (m_direction != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(Vector3.forward, m_direction);
        }
    }
}
