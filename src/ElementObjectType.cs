/// <summary>
/// 地图元素类型
/// </summary>
public enum ElementObjectType
{
    BackGround,
    Group,
    Obstacle,
    Cannon,
}
