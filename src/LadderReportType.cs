/// <summary>
/// 天梯结算类型 (以 int 保存在 Prefs_Ladder_ShowRewardType)
/// </summary>
public enum LadderReportType
{
    NON,
    Up,
    Stay,
    Down,
}
