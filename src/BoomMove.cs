/*
 * Slides the cannon object back and forth along m_path with a linear ping-pong iTween at m_speed,
 * while the barrel holds m_angle. BoomPerformance builds the tween the first time and only
 * re-enables it afterwards. StopPlay and pause disable it, and OnDisable destroys it so the next
 * play builds a fresh one. ResetData aims the barrel and puts the cannon back on the first path
 * point. The model name comes from the child mesh name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 来回移动发射器
/// </summary>
public class BoomMove : ZSBoomAbstract
{
    public float m_speed = 10;
    public float m_angle = 0;
    
    public GameObject m_cannon;
    //管理来回移动的iTween
    [HideInInspector]
    public iTween m_itween;
    
    public List<Transform> m_path = new List<Transform>();
    
    public bool isDebug = false;
    public override void e_PausePlayer(object mValue) {
        base.e_PausePlayer(mValue);
        // Only acts while active and after a tween exists; pausing before the first play has no
        // effect.
        if (this.gameObject.activeSelf && m_itween != null)
        {
            m_itween.enabled = !m_isPause;
        }
    }

	///播放接口
    public override void BoomPerformance()
    {
        if(m_itween != null)
        {
            m_itween.enabled = true;
        }
        else if (m_itween == null && m_cannon != null)
        {
            // MoveTo adds an iTween component to m_cannon, which the next line fetches so later
            // calls can toggle it.
            iTween.MoveTo(m_cannon, iTween.Hash("path", m_path.ToArray(), "speed", m_speed, "movetopath", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
            m_itween = m_cannon.GetComponent<iTween>();
        }
    }
	//停止接口
    public override void StopPlay()
    {
        if (m_itween != null)
        {
            m_itween.enabled = false;
         
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        if (m_itween != null)
        {
            iTween.Pause(m_cannon);
            // A destroyed component compares equal to null afterwards, so BoomPerformance takes
            // the create branch again.
            Destroy(m_itween);
        }
    }

    public override void ResetData()
    {
        if (m_cannon)
        {
            m_barrel.transform.rotation = AxialEuler(Quaternion.Euler(0, 0, -m_angle));  //调整炮口角度
            if (m_path.Count > 0 && m_path[0] != null)
            {
                // 回归生命点
                m_cannon.transform.position = m_path[0].transform.position;
            }
        }
    }

    public override float GetCurrentAngle()
    {
        return m_angle;
    }

    public override void SetCurrentAngle(float angle)
    {
        m_angle = angle;
    }
    protected override void RegisterOnTrigger(Collision collision)
    {
        base.RegisterOnTrigger(collision);
        
    }
    protected string GetModelNameUnity()
    {
        // Mesh names 001–003 select the variant; any other mesh, or none, gives an empty string.
        MeshFilter mesh = GetComponentInChildren<MeshFilter>();
        if (mesh != null)
        {
            if (mesh.sharedMesh.name.Equals("003"))
            {
                return "BoomMove3";
            }
            else if (mesh.sharedMesh.name.Equals("002"))
            {
                return "BoomMove2";
            }
            else if (mesh.sharedMesh.name.Equals("001"))
            {
                return "BoomMove1";
            }
        }
        return string.Empty;
    }
    public override string GetModelName()
    {
        return GetModelNameUnity();
    }
}
