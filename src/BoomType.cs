/// <summary>
/// 炮台状态
/// </summary>
public enum BoomType
{
    EMPTY_TYPE,
    FULL_TYPE,
    LAUNCH_TYPE,
}
