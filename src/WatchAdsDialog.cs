/*
 * Dialog that closes at once on open when its ads placement controller reports that ads cannot be
 * shown.
 */
using UnityEngine;
using SpecialEvents.Advertising;

public class WatchAdsDialog : BaseDialog
{
    [SerializeField] private AdvertisingPlacementController adsController;

    protected override void OnOpen(params object[] param)
    {
        base.OnOpen(param);
        if (!adsController.CanShowAds(true))
            CloseImmideatly();
    }
}
