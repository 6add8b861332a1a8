/// <summary>
/// 开关类型 (Time: 切换后计时恢复)
/// </summary>
public enum SwitchType
{
    Normal,
    Time,
}
