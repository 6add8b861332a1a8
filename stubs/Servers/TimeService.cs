// Stand-in for the observatory's time service (www.hko.gov.hk/cgi-bin/gts/time5a.pr) that LocalTime polls:
// answers this machine's current time as "0=" and the milliseconds since 1970-01-01 UTC.
using System;

public static class TimeService
{
    public static string Answer()
    {
        return "0=" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
