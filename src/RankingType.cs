/// <summary>
/// 排行榜类型
/// </summary>
public enum RankingType
{
    FB,         //Facebook好友排行
    Globle,     //全球排行
}
