/*
 * Dialog whose Close, after the base close, sends an AdsUpdated event to the main UI controller's
 * active windows.
 */
using UnityEngine;
using TriggerOffers;

public class AdvertisingDialog : BaseDialog
{
    public override void Close()
    {
        base.Close();
        var mainUIDialog = MonoSingleton<UIMainController>.Instance;
        UIEventsArgs _uiEventsArgs = new UIEventsArgs();
        _uiEventsArgs.eventType = UIEventType.AdsUpdated;
        mainUIDialog.NotifyActiveWindows(_uiEventsArgs);
    }
}
