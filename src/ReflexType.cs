/// <summary>
/// 反射板方向 (h 水平)
/// </summary>
public enum ReflexType
{
    h,
    v,
}
