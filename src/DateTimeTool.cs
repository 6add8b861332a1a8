/*
 * Reads the current time from LocalTime and converts times to and from one fixed,
 * culture-independent text format.
 */
using System;
using System.Globalization;

/// <summary>
/// 时间工具
/// </summary>
public static class DateTimeTool
{
    private const string FORMAT = "yyyy-MM-dd HH:mm:ss";

    /// <summary>
    /// 当前时间 (LocalTime 同步的时间)
    /// </summary>
    public static DateTime NowTime
    {
        get { return LocalTime.now; }
    }

    public static TimeSpan TimeSpanForDateTime(DateTime now, DateTime last)
    {
        // Returns last minus now, so a later last gives a positive span.
        return last - now;
    }

    public static string DateTimeToString(DateTime time)
    {
        return time.ToString(FORMAT, CultureInfo.InvariantCulture);
    }

    public static DateTime StringToDateTime(string time)
    {
        // ParseExact throws on text that is not in exactly this format.
        return DateTime.ParseExact(time, FORMAT, CultureInfo.InvariantCulture);
    }
}
