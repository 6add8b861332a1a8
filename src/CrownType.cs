/// <summary>
/// 皇冠条件, 数值即 crownDescribe / crownParams 中的序号
/// </summary>
public enum CrownType
{
    Null = 0,
    ReviveCount = 1,
    GameTimer = 2,
}
