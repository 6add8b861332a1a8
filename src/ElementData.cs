using System;
using UnityEngine;

/// <summary>
/// 元素的动画数据 (位移/旋转/缩放), 以 JSON 存取
/// </summary>
[Serializable]
public class ElementData
{
    public Vector3 from;
    public Vector3 to;
    public float delay;
    public float time;
    public AnimationCurve curve;
    public UITweener.Style style;
    public int GroupIndex;
}
