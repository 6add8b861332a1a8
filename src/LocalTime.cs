/*
 * Keeps a shared clock value, now, refreshed from a remote time page every 15 seconds and
 * announced through OnRefreshTime. At start it also fetches a turntable end time and homepage gift
 * settings. Once both the turntable time and a remote time are known, the seconds left until the
 * turntable ends are computed once into TurntableEdValue.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text.RegularExpressions;

public class LocalTime : MonoBehaviour {

    public static DateTime now;
    private static DateTime _time = new DateTime(1970, 1, 1);
    public static bool HaveTurntable = false;
    public static bool HaveLocal = false;
    public static DateTime TurntableEdTime;
    /// <summary>
    /// -1 means not computed yet; whichever of Start or GetBeijingTime finishes second fills it in.
    /// </summary>
    public static int TurntableEdValue = -1;//转盘结束时间（单位秒）
    #region 每隔15秒同步一次北京时间
    private float pTime;
    IEnumerator Start()
    {
        // The gift request is only sent after this one finishes.
        WWW www = new WWW("https://config.example/dreaming-dash/TurntableEdTime");
        yield return www;
        try
        {
            if (string.IsNullOrEmpty(www.error))
            {
                // Parse failures are caught and logged, leaving HaveTurntable false.
                TurntableEdTime = DateTime.Parse(www.text);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshTurntableEdTime, TurntableEdTime);
                HaveTurntable = true;
                if (HaveLocal && (TurntableEdValue == -1))
                {
                    TurntableEdValue = (int)Convert.ToInt64((TurntableEdTime - now).TotalSeconds);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
        // The platform's broadcast of the homepage sale settings (HomepageGiftDataModule keeps them).
        WWW gift = new WWW("https://config.example/dreaming-dash/HomepageGiftInfo");
        yield return gift;
        if (string.IsNullOrEmpty(gift.error))
        {
            ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift).InitHomepageInfo(LitJson.JsonMapper.ToObject<HomepageGiftInfo>(gift.text));
        }
    }
    void Update()
    {
        if (Time.time > pTime)
        {
            // pTime starts at 0, so the first request goes out almost at once; later ones start at
            // most every 15 seconds.
            pTime = Time.time + 15f;
            StartCoroutine(GetBeijingTime());
        }
    }
    #endregion
    IEnumerator GetBeijingTime()
    {
        string html = string.Empty;
        WWW www = new WWW("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=2");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            html = www.text;
            // Takes the first ten digits after "0=" as Unix seconds and drops the rest.
            Regex reg = new Regex(@"0=(?<timestamp>\d{10})\d+");
            Match m = reg.Match(html);
            if (m.Success)
            {
                HaveLocal = true;
                DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                // Appending seven zeros turns seconds into ticks (100-nanosecond units): 60
                // seconds gives 600000000 ticks, a 60-second span added to the epoch shifted into
                // the device's local zone.
                long timeStamp = long.Parse(m.Groups["timestamp"].Value + "0000000");
                TimeSpan ts = new TimeSpan(timeStamp);
                DoTime(dt.Add(ts));
                if (HaveTurntable && (TurntableEdValue == -1)) {
                    TurntableEdValue = (int)Convert.ToInt64((TurntableEdTime - now).TotalSeconds);
                }
            }
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    private void DoTime(DateTime mNow)
    {
        // With isLocalTime set, the device clock is used and the fetched time is discarded, though
        // HaveLocal is still set.
        if (GameLauncher.instance.isLocalTime)
        {
            now = DateTime.Now;
        }
        else
        {
            now = mNow;
        }
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshTime, now);
    }

    public static int GetToday()
    {
        // Whole days since the epoch, e.g. 36 hours in gives 1.
        TimeSpan ts = now - _time;
        return ts.Days;
    }
}
