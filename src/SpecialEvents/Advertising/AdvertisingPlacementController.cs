using UnityEngine;

namespace SpecialEvents.Advertising
{
    /// <summary>
    /// The rewarded videos of an ad placement.
    /// </summary>
    public class AdvertisingPlacementController : MonoBehaviour
    {
        /// <summary>
        /// A video can be shown when the game is online and the ads SDK has one ready; offline,
        /// showNoConnectionDialog opens the no-connection dialog.
        /// </summary>
        public bool CanShowAds(bool showNoConnectionDialog)
        {
            return ConnectionController.Instance.HasInetConnection(showNoConnectionDialog) && IronSource.Agent.isRewardedVideoAvailable();
        }
    }
}
