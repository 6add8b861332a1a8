/// <summary>
/// 飞行特效个数 (以 int 传给 CloneAndFlyEffect.Load)
/// </summary>
public enum FlyEffNumType
{
    Normal = 10,
}
