/*
 * Plays named states on the first Animator found under this object, restarting each one on layer
 * 0, for the base's appear, load, emission and idle phases.
 */
using UnityEngine;

/// <summary>
/// 安全炮台底座特效 (Effect_dizuo), 随炮台装填/发射播放
/// </summary>
public class Effect_Safe : MonoBehaviour
{
    private Animator m_animator;

    private Animator GetAnimator()
    {
        // Found once and then cached. While none exists, every Play call does nothing and searches
        // again.
        if (m_animator == null)
        {
            m_animator = GetComponentInChildren<Animator>();
        }
        return m_animator;
    }

    private void Play(string mName)
    {
        if (GetAnimator() != null)
        {
            m_animator.Play(mName, 0, 0);
        }
    }

    /// <summary>
    /// 生成时: 尚未播放过安全炮台时播放出现动画, 否则待机
    /// </summary>
    public void OnInitSafe(bool isPlayAni)
    {
        if (isPlayAni)
        {
            PlayAni();
        }
        else
        {
            Play("idle");
        }
    }

    public void PlayLoad()
    {
        Play("load");
    }

    public void PlayEmission()
    {
        Play("emission");
    }

    public void PlayAni()
    {
        Play("appear");
    }

    /// <summary>
    /// 回收时恢复待机
    /// </summary>
    public void OnRecovery()
    {
        Play("idle");
    }
}
