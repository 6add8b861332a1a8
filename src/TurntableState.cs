/// <summary>
/// 转盘状态
/// </summary>
public enum TurntableState
{
    idle,       //空闲
    turnning,   //转动中
}
