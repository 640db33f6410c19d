// Stand-in for the Simple Android Notifications asset's NotificationManager (Android cannot be had here): scheduled notifications are kept in a list and logged.
using System;
using System.Collections.Generic;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        /// <summary>
        /// Stand-in only: the notifications scheduled now, in the order sent.
        /// </summary>
        public static readonly List<NotificationParams> Scheduled = new List<NotificationParams>();

        /// <summary>
        /// Schedules the notification, replacing one with the same Id; returns the Id.
        /// </summary>
        public static int SendCustom(NotificationParams notificationParams)
        {
            Scheduled.RemoveAll(n => n.Id == notificationParams.Id);
            Scheduled.Add(notificationParams);
            Console.WriteLine("Notification [" + notificationParams.Id + "] in " + notificationParams.Delay + ": " + notificationParams.Title + " - " + notificationParams.Message);
            return notificationParams.Id;
        }

        public static void CancelAll()
        {
            Scheduled.Clear();
            Console.WriteLine("Notifications cancelled");
        }
    }
}
