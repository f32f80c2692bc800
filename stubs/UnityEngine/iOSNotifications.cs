// Stand-in for Unity's iOS local notifications (UnityEngine.iOS.NotificationServices, LocalNotification,
// NotificationType). The device's notification centre is not rebuilt: it keeps the scheduled
// notifications, which the host and tests can read, and logs each request.
using System.Collections.Generic;

namespace UnityEngine.iOS
{
    [System.Flags]
    public enum NotificationType
    {
        None = 0,
        Badge = 1,
        Sound = 2,
        Alert = 4
    }

    public class LocalNotification
    {
        public System.DateTime fireDate { get; set; }

        public string alertBody { get; set; }
    }

    public static class NotificationServices
    {
        private static readonly List<LocalNotification> scheduled = new List<LocalNotification>();

        public static LocalNotification[] scheduledLocalNotifications => scheduled.ToArray();

        internal static void Reset()
        {
            scheduled.Clear();
        }

        public static void RegisterForNotifications(NotificationType notificationTypes)
        {
            Debug.Log("iOS RegisterForNotifications " + notificationTypes);
        }

        public static void ScheduleLocalNotification(LocalNotification notification)
        {
            scheduled.Add(notification);
            Debug.Log("iOS ScheduleLocalNotification " + notification.fireDate.ToString("HH:mm:ss") + " " + notification.alertBody);
        }

        public static void CancelAllLocalNotifications()
        {
            scheduled.Clear();
            Debug.Log("iOS CancelAllLocalNotifications");
        }
    }
}
