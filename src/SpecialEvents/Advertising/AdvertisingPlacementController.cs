using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace SpecialEvents.Advertising
{
    /// <summary>
    /// The rewarded videos of an ad placement, offered by the dialog that holds it: its watch button shows one.
    /// </summary>
    public class AdvertisingPlacementController : MonoBehaviour
    {
        [SerializeField] private AdvertisingPlacementDataResource _placement = new AdvertisingPlacementDataResource();
        [SerializeField] private Button _watchButton;

        private void Awake()
        {
            _watchButton.onClick.AddListener(ShowAds);
        }

        /// <summary>
        /// A video can be shown when the game is online and the placement is not capped and has one ready;
        /// offline, showNoConnectionDialog opens the no-connection dialog.
        /// </summary>
        public bool CanShowAds(bool showNoConnectionDialog)
        {
            Metagame.AdvertisingPlacement placement = _placement.GetSource();
            return ConnectionController.Instance.HasInetConnection(showNoConnectionDialog) && placement != null && !placement.Data.Capable.Capped()
                && placement.GetSegmentUnits().Any(x => x.Product.Cached() && !x.Product.Capped());
        }

        /// <summary>
        /// The watch button: the video (a watched one counts a view and gives the reward), then the offer closes.
        /// </summary>
        private void ShowAds()
        {
            if (CanShowAds(true))
            {
                _placement.GetSource().Show(watched => GetComponentInParent<BaseDialog>().Close());
            }
        }
    }
}
