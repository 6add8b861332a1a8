/// <summary>
/// 天梯新手教程步骤 (1, 2 在 GameStartViewModule 中直接使用)
/// </summary>
public static class LadderTask
{
    public const int ladderUp = 3;      // 第3步: 晋级
}
