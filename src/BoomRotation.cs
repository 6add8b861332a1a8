/*
 * Sweeps the barrel back and forth between m_startAngle and m_endAngle at m_speed degrees per
 * second while playing and not paused. ResetData orders the bounds, aims at the start angle, stops
 * the sweep and removes any child LineRenderer. It must run before BoomPerformance, since the
 * internal bounds stay 0 until it does.
 */
using UnityEngine;

public class BoomRotation : ZSBoomAbstract
{
    
    public float m_startAngle = 10.0f;

    public float m_endAngle = 50.0f;

    private float m_start = 0;

    private float m_end = 0;

    public float m_speed = 10;
    public float m_currentAngle = 0;
    private LineRenderer m_lineRenderer;
    private bool m_isStop = true;

    private bool m_positive = true;

    public override void BoomPerformance()
    {
        m_isStop = false;
    }

    public override void StopPlay()
    {
        m_isStop = true;
    }

    public override void ResetData()
    {
        // For example, start 50 and end 10 give m_start 10, m_end 50 and negative direction, so
        // the sweep first heads down from 50.
        if (m_startAngle <= m_endAngle)
        {
            m_start = m_startAngle;
            m_end = m_endAngle;
            m_positive = true;
        }
        else
        {
            m_start = m_endAngle;
            m_end = m_startAngle;
            m_positive = false;
        }
        m_currentAngle = m_startAngle;
        m_barrel.transform.rotation = AxialEuler(Quaternion.Euler(0, 0, -m_startAngle));
        m_isStop = true;
        m_lineRenderer = gameObject.GetComponentInChildren<LineRenderer>();
        if (m_lineRenderer != null)
        {
            Destroy(m_lineRenderer);
        }
    }

    public override float GetCurrentAngle()
    {
        return m_currentAngle;
    }
    protected override void RegisterOnTrigger(Collision collision)
    {
        base.RegisterOnTrigger(collision);
        
    }

    private void Update()
    {
        if (m_isStop || m_isPause)
        {
            return;
        }
        if (m_positive)
        {
            m_currentAngle += Time.deltaTime * m_speed * ZSController.speedMultiply;
            // The direction flips only after crossing, so the angle can overshoot by one frame's
            // step, for example 49.9 plus 0.5 gives 50.4, then it turns back.
            if (m_currentAngle >= m_end)
            {
                m_positive = false;
            }
        }
        else
        {
            m_currentAngle -= Time.deltaTime * m_speed * ZSController.speedMultiply;
            if (m_currentAngle <= m_start)
            {
                m_positive = true;
            }
        }

        // speedMultiply scales the sweep rate; the drawn rotation matches the angle GetCurrentAngle
        // returns.
        m_barrel.transform.rotation = AxialEuler(Quaternion.Euler(0, 0, -m_currentAngle));
    }

    public override string GetModelName()
    {
        // The skinned mesh name picks one of two variants; anything else gives an empty string.
        SkinnedMeshRenderer mesh = GetComponentInChildren<SkinnedMeshRenderer>();
        if (mesh != null)
        {
            if (mesh.sharedMesh.name.Equals("paotong02"))
            {
                return "BoomRotation";
            }
            else if (mesh.sharedMesh.name.Equals("paotong02-1"))
            {
                return "BoomRotation2";
            }
        }
        return string.Empty;
    }

    public override void SetCurrentAngle(float angle)
    {
    }
}
