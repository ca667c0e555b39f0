using System;
using EasyMobile;
using UnityEngine;

/// <summary>
/// One local notification, set on its object ("Notif1", "Notif2"). LoadScene schedules it once the
/// player allows notifications.
/// </summary>
public class NotificationsAlert : MonoBehaviour
{
    public string title;
    public string message;
    // Seconds from the moment it is scheduled.
    public float delay;

    public void ScheduleLocalNotification()
    {
        NotificationContent content = new NotificationContent();
        content.title = title;
        content.body = message;
        Notifications.ScheduleLocalNotification(TimeSpan.FromSeconds(delay), content);
    }
}
