/// <summary>
/// 游戏流程状态
/// </summary>
public enum GameType
{
    LOAD,
    STARUP,
    RESPAWN,
    OVER,
    ENDING,
}
