using DevToDev;
using Game.Analytics;
using SpecialEvents.Analytics;
using UnityEngine;

/// <summary>
/// Sends the game's analytics events to the analytics SDK. It is registered with EventManager for
/// the product-movement events, with the event handlers that send the special events' analytics.
/// </summary>
public class AnalyticsController : MonoSingleton<AnalyticsController>, IProductMovementAnalytics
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
}
