namespace Candy.Ads
{
    /// <summary>
    /// Rewarded video ads through the ads SDK. The ads icon's badge shows whether a video is ready.
    /// </summary>
    public class AdsController : BaseGameUnit
    {
        public const string NotificationKey = "Ads";

        /// <summary>
        /// Needs UINotifications, which GameController creates before this unit.
        /// </summary>
        public override void OnGameReset()
        {
            UpdateAds();
        }

        public void UpdateAds()
        {
            GameController.Instance.UINotifications.SetCount(NotificationKey, IronSource.Agent.isRewardedVideoAvailable() ? 1 : 0);
            UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs { eventType = UIEventType.AdsUpdated });
        }

        public void OnAppPause(bool paused)
        {
            IronSource.Agent.onApplicationPause(paused);
        }

        /// <summary>
        /// The SDK is told the game goes away, as on a pause.
        /// </summary>
        public void OnAppQuit()
        {
            IronSource.Agent.onApplicationPause(true);
        }
    }
}
