/*
 * Component on a map segment root. DoAddChild gathers the ElementObject children, reactivates them
 * and prepares switch triggers. OnRecovery is forwarded to each gathered child, and SetSlowEffect
 * matches animator speed to ZSController.speedMultiply. DoAddChild must run before OnRecovery,
 * because OnRecovery walks the list DoAddChild fills.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 地图片段 (每个地图预制体的根节点)
/// </summary>
public class MapElement : MonoBehaviour
{
    /// <summary>
    /// 片段在关卡地图列表中的序号
    /// </summary>
    public int m_Index;

    /// <summary>
    /// 片段中的所有元素
    /// </summary>
    public List<ElementObject> children = new List<ElementObject>();

    /// <summary>
    /// 复活点
    /// </summary>
    public List<Transform> respawnPointList = new List<Transform>();

    /// <summary>
    /// 收集片段中的元素; 上次使用时被撞碎或吃掉的元素重新显示, 开关按是否复活恢复状态
    /// </summary>
    public void DoAddChild(bool isRespawn)
    {
        children.Clear();
        // Passing true includes inactive children, which lets the next loop find hidden elements
        // and show them again.
        children.AddRange(GetComponentsInChildren<ElementObject>(true));
        for (int i = 0; i < children.Count; i++)
        {
            if (!children[i].gameObject.activeSelf)
            {
                children[i].gameObject.SetActive(true);
            }
            SwitchTrigger _switch = children[i] as SwitchTrigger;
            if (_switch != null)
            {
                // The tween list is rebuilt first, so the switch holds the current tweens when
                // Init runs.
                AddSwitchTween(_switch);
                _switch.Init(isRespawn);
            }
        }
    }

    /// <summary>
    /// 开关控制的动画: listTweenGameObject 上的动画
    /// </summary>
    void AddSwitchTween(SwitchTrigger mSwitch)
    {
        // Clearing first keeps repeated DoAddChild calls from duplicating tweens.
        mSwitch.listTween.Clear();
        for (int i = 0; i < mSwitch.listTweenGameObject.Count; i++)
        {
            mSwitch.listTween.AddRange(mSwitch.listTweenGameObject[i].GetComponents<UITweener>());
        }
    }

    /// <summary>
    /// 回收前通知所有元素
    /// </summary>
    public void OnRecovery()
    {
        for (int i = 0; i < children.Count; i++)
        {
            // The null check skips children destroyed since DoAddChild collected them.
            if (children[i] != null)
            {
                children[i].OnRecovery();
            }
        }
    }

    /// <summary>
    /// 慢速时间中加载的片段, 动画按当前速度播放
    /// </summary>
    public void SetSlowEffect()
    {
        // Without a true argument, only animators on active objects are adjusted.
        Animator[] _animators = GetComponentsInChildren<Animator>();
        for (int i = 0; i < _animators.Length; i++)
        {
            _animators[i].speed = ZSController.speedMultiply;
        }
    }
}
