// Stand-in for the game's config host (config.example/dreaming-dash/...): answers the turntable event's
// end time (TurntableEdTime) that LocalTime reads with DateTime.Parse, a week from today, as an ISO date.
using System;
using System.Globalization;

public static class ConfigService
{
    public static string TurntableEdTime()
    {
        return DateTime.Now.Date.AddDays(7).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }
}
