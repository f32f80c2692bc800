/*
 * Schedules and cancels iOS local notifications through UnityEngine.iOS.NotificationServices.
 */
using UnityEngine.iOS;

namespace BelviNia.TJIOS
{
    public class LocalPush : MonoSingleton<LocalPush>
    {
        /// <summary>
        /// 注册本地推送
        /// </summary>
        /// <param name="notifyTime">间隔时间</param>
        /// <param name="message">内容</param>
        public void RegisterLocalNotification(int notifyTime, string message)
        {
            // Asks for alert, badge and sound permission on every call, before scheduling.
            NotificationServices.RegisterForNotifications(NotificationType.Alert | NotificationType.Badge | NotificationType.Sound);
            LocalNotification notification = new LocalNotification();
            // notifyTime counts seconds from now, so 3600 fires one hour after the call.
            notification.fireDate = System.DateTime.Now.AddSeconds(notifyTime);
            notification.alertBody = message;
            NotificationServices.ScheduleLocalNotification(notification);
        }

        /// <summary>
        /// 取消所有本地推送
        /// </summary>
        public void CancelLocalNotification()
        {
            // Clears every scheduled local notification, not only those added by this class.
            NotificationServices.CancelAllLocalNotifications();
        }

    }
}
