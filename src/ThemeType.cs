/// <summary>
/// 主题 (数值用于拼接资源名, 对应 Theme_sheet 的 ID)
/// </summary>
public enum ThemeType
{
    Point = 1,
    Point1 = 2,
}
