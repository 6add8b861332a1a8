/*
 * Records pending notifications in a dictionary keyed by id and logs them. A repeated id replaces
 * its text, and cancelling logs only when the id was pending.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 本地通知：设备不在此处，待发通知记在表里并打印
/// </summary>
public static class NotifiyManager
{
    public static int boxNotifiyID = 1;

    private static Dictionary<int, string> pendingDic = new Dictionary<int, string>();

    public static void SendNotification(int id, int seconds, string text)
    {
        pendingDic[id] = text;
        Debug.Log(string.Format("Notification {0} in {1}s: {2}", id, seconds, text));
    }

    public static void CancelNotification(int id)
    {
        if (pendingDic.Remove(id))
        {
            Debug.Log(string.Format("Notification {0} cancelled", id));
        }
    }
}
