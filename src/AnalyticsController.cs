using DevToDev;
using Christmas2019.Analytics;
using Game.Analytics;
using SpecialEvents.Analytics;
using UnityEngine;

/// <summary>
/// Sends the game's analytics events to the analytics SDK. It is registered with EventManager for
/// the product-movement events, with the event handlers that send the special events' analytics.
/// </summary>
public class AnalyticsController : MonoSingleton<AnalyticsController>, IProductMovementAnalytics, IChristmasAnalytics, IMultiOffersAnalytics
{
    private object[] _handlers;

    protected override void Init()
    {
        base.Init();
        DontDestroyOnLoad(gameObject);
        EventManager.Instance.AddHandlers(_handlers = new object[] { this, ScriptableObject.CreateInstance<LastChanceAnalyticsImpl>() });
    }

    private void OnDestroy()
    {
        EventManager.Instance.RemoveHandlers(_handlers);
    }

    public void TrackGameLoaded()
    {
        Analytics.CustomEvent("gameLoaded", new CustomEventParams());
    }

    public void TrackMilestoneSeconds(int seconds)
    {
        var eventParams = new CustomEventParams();
        eventParams.AddParam("seconds", seconds);
        Analytics.CustomEvent("milestoneSeconds", eventParams);
    }

    public void TrackRetention(int days)
    {
        var eventParams = new CustomEventParams();
        eventParams.AddParam("days", days);
        Analytics.CustomEvent("retention", eventParams);
    }

    public void TrackCurrencyMovement(CrossCurrency currency, int amount, ProductMovementSource source)
    {
        var eventParams = new CustomEventParams();
        eventParams.AddParam("currency", currency.ToString());
        eventParams.AddParam("amount", amount);
        eventParams.AddParam("action", source.action.ToString());
        eventParams.AddParam("triggerId", source.triggerId);
        eventParams.AddParam("triggerSourceId", source.triggerSourceId);
        Analytics.CustomEvent("currencyMovement", eventParams);
    }

    public void OnChristmasFUE()
    {
        Analytics.CustomEvent("christmasFue", new CustomEventParams());
    }

    public void OnOfferShowUp(MultiOfferEventItem eventItem)
    {
        CustomEventParams eventParams = new CustomEventParams();
        eventParams.AddParam("eventId", eventItem.id);
        eventParams.AddParam("packsPurchased", eventItem.GetTotalPacksPurchased());
        eventParams.AddParam("auto", eventItem.IsAutoOpened ? 1 : 0);
        Analytics.CustomEvent("multiOfferShowUp", eventParams);
    }

    /// <summary>
    /// The older last-chance offer's show-up goes out as the newer one's (LastChanceAnalyticsImpl).
    /// </summary>
    public void OnLastChanceOfferShowUp(string prizeShowed, int timeToEnd, int isAuto)
    {
        EventManager.Instance.Call<ILastChanceAnalytics>(x => x.OnLastChanceOfferShowUp(prizeShowed, timeToEnd, isAuto));
    }
}
