/// <summary>
/// 开关状态
/// </summary>
public enum SwitchState
{
    ON,
    OFF,
}
