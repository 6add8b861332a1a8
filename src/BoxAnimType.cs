/// <summary>
/// 宝箱动画状态 (名字即 Animator 状态名)
/// </summary>
public enum BoxAnimType
{
    Ilde,
    Open,
    Open2,
    Open3,
    Opening,
    Bron,
    Bron1,
}
