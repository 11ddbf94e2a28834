// Stand-in for Unity's Android local notifications: scheduled notifications are kept in memory (Scheduled) and never shown.
using System;
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
    public struct AndroidNotification
    {
        public string Title;
        public string Text;
        public DateTime FireTime;

        public AndroidNotification(string title, string text, DateTime fireTime)
        {
            Title = title;
            Text = text;
            FireTime = fireTime;
        }
    }

    public static class AndroidNotificationCenter
    {
        /// <summary>The notifications waiting to fire, by id (stand-in only).</summary>
        public static readonly Dictionary<int, AndroidNotification> Scheduled = new Dictionary<int, AndroidNotification>();
        private static int _lastId;

        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            Scheduled[++_lastId] = notification;
            return _lastId;
        }

        public static void CancelAllScheduledNotifications()
        {
            Scheduled.Clear();
        }
    }
}
