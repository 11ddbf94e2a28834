using Unity.Notifications.Android;

namespace Notifications
{
    /// <summary>
    /// Local notifications: scheduled while the game is paused or closed, cancelled when it comes
    /// back.
    /// </summary>
    public class NotificationsController
    {
        private const string Channel = "game";

        /// <summary>
        /// Replaces what was scheduled. While hearts recover, one notification fires when they are
        /// full again.
        /// </summary>
        public void ScheduleAllLocalNotifications()
        {
            CancelAllLocalNotifications();

            int fullTime;
            if (GameController.Instance.IsWaitingForNextHeart(out fullTime))
            {
                AndroidNotificationCenter.SendNotification(new AndroidNotification(
                    Language.Get("Notifications.HeartsFull.Title", LanguageTables.Predefined),
                    Language.Get("Notifications.HeartsFull.Text", LanguageTables.Predefined),
                    DateTimeUtils.UnixTimeToDateTime(fullTime)), Channel);
            }
        }

        public void CancelAllLocalNotifications()
        {
            AndroidNotificationCenter.CancelAllScheduledNotifications();
        }
    }
}
