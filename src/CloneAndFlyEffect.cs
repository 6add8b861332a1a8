/*
 * Moves its object in a straight line from a start point to an end point over flyTime seconds,
 * then destroys it. Load starts a flight and Update advances it each frame.
 */
using UnityEngine;

/// <summary>
/// 飞行特效: 从起点飞到终点后销毁
/// </summary>
public class CloneAndFlyEffect : MonoBehaviour
{
    /// <summary>
    /// 飞行时间
    /// </summary>
    public float flyTime = 0.8f;

    private Vector3 m_start;

    private Vector3 m_end;

    private float m_time;

    private bool m_isFly;

    /// <summary>
    /// 开始飞行 (个数与类型由预制体决定)
    /// </summary>
    public void Load(Vector3 start, Vector3 end, int mNum, FlyEffType type)
    {
        m_start = start;
        m_end = end;
        m_time = 0;
        m_isFly = true;
        transform.position = start;
    }

    void Update()
    {
        if (!m_isFly)
            return;
        m_time += Time.deltaTime;
        // At 0.4 seconds of the default 0.8 the object is halfway; Lerp clamps any fraction past
        // 1.
        transform.position = Vector3.Lerp(m_start, m_end, m_time / flyTime);
        if (m_time >= flyTime)
        {
            m_isFly = false;
            Destroy(gameObject);
        }
    }
}
