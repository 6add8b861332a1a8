/// <summary>
/// 游戏模式
/// </summary>
public enum MatchType
{
    Level,
    Infinite,
    SINGLE = Infinite,
    Ari,
    Render = Infinite,
}
