using UnityEngine;

/// <summary>
/// 地图元素基类 (背景/组/障碍物/炮台)
/// </summary>
public abstract class ElementObject : MonoBehaviour
{
    /// <summary>
    /// 元素在所在地图中的编号
    /// </summary>
    public int m_index;

    public abstract ElementObjectType GetElementType();

    public abstract int GetSubType();

    /// <summary>
    /// 模型名称 (内存池及地图 JSON 中的名称)
    /// </summary>
    public virtual string GetModelName()
    {
        return string.Empty;
    }

    public virtual string WritePosition()
    {
        return string.Empty;
    }

    public virtual string WriteRotation()
    {
        return string.Empty;
    }

    public virtual string WriteScale()
    {
        return string.Empty;
    }

    /// <summary>
    /// 被撞碎时的特效
    /// </summary>
    public string GetBoxEffect()
    {
        return "Effect_Box01";
    }

    /// <summary>
    /// 按地图数据重新设置前, 清除预制体上的设置
    /// </summary>
    public virtual void OnReset()
    {
    }

    /// <summary>
    /// 回收到内存池前调用
    /// </summary>
    public virtual void OnRecovery()
    {
    }
}
