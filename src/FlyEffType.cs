/// <summary>
/// 飞行特效类型
/// </summary>
public enum FlyEffType
{
    Star,
    Diamon,
}
