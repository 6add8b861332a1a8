/// <summary>
/// 星星等级, 数值即得分
/// </summary>
public enum StarLevel
{
    one = 1,
    two = 2,
    three = 3,
}
