/// <summary>
/// 障碍物子类型 (GetSubType), 与其他障碍物直接返回的数值 0/2/3/4/6 不重复
/// </summary>
public enum ObstacleType
{
    SwitchTrigger = 1,
}
