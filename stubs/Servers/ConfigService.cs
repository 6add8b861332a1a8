// Stand-in for the game's config host (config.example/dreaming-dash/...): answers the turntable event's
// end time (TurntableEdTime) that LocalTime reads with DateTime.Parse, a week from today, as an ISO date;
// and the homepage sale settings (HomepageGiftInfo) that LocalTime hands to HomepageGiftDataModule, as
// the JSON of their fields: the sale on, two hours to buy, the next one a day after it ends.
using System;
using System.Globalization;

public static class ConfigService
{
    public static string TurntableEdTime()
    {
        return DateTime.Now.Date.AddDays(7).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }

    public static string HomepageGiftInfo()
    {
        return "{\"isOpen\":true,\"limitTime\":7200,\"nextShowTime\":86400}";
    }
}
