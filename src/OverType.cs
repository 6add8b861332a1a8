/// <summary>
/// 游戏结束方式
/// </summary>
public enum OverType
{
    CRASH_OVER,
    DELAY_OVER,
    rocket,
}
