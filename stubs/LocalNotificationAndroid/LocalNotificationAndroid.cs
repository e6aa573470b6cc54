// Stand-in for the LocalNotificationAndroid plugin (Android local notifications): SendNotification prints what would
// be scheduled; nothing is shown.
using UnityEngine;

public static class LocalNotificationAndroid
{
    public enum NotificationExecuteMode { Inexact }

    public static void SendNotification(int id, int delaySeconds, string title, string message, Color32 bgColor,
        bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
    {
        Debug.Log("[LocalNotification] #" + id + " in " + delaySeconds + " s: " + title + ": " + message);
    }
}
