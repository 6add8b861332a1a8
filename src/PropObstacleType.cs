/// <summary>
/// 星星位置上出现的道具模型 (Prop_{名称})
/// </summary>
public enum PropObstacleType
{
    star,
    doubleStar,
    doubleScore,
    shiled,
    sprint,
    Line,
}
