/*
 * Sends GameAnalytics design events through the shared m_builder instance and joins an ID and a
 * value as "id:value". The first-only variants mark that key in PlayerPrefs before sending, so a
 * key that is already marked sends nothing.
 */
using GameAnalyticsSDK;
using UnityEngine;

/// <summary>
/// 统计事件发送（交给 GameAnalytics 的设计事件，同 AnalyticsEventSender）
/// </summary>
public class UmengUtils
{
    public static UmengUtils m_builder = new UmengUtils();

    private const string KEY_FIRST = "UmengFirst_";

    private UmengUtils()
    {
    }

    public void SendMessageByID(string eventId)
    {
        GameAnalytics.NewDesignEvent(eventId);
    }

    public void SendMessageByID(string eventId, string value)
    {
        GameAnalytics.NewDesignEvent(eventId + ":" + value);
    }

    /// <summary>
    /// 每个事件（ID 及其值）只发一次，发过的记在 PlayerPrefs
    /// </summary>
    public void SendFirstMessageByID(string eventId)
    {
        if (PlayerPrefs.GetInt(KEY_FIRST + eventId, 0) == 1)
        {
            return;
        }
        // PlayerPrefs.Save is not called here, so the mark reaches disk only when prefs are next
        // saved.
        PlayerPrefs.SetInt(KEY_FIRST + eventId, 1);
        SendMessageByID(eventId);
    }

    public void SendFirstMessageByID(string eventId, string value)
    {
        SendFirstMessageByID(eventId + ":" + value);
    }
}
