using System.Collections.Generic;
using Assets.Scripts.Core;
using DevToDev;
using Christmas2019.Analytics;
using Game.Analytics;
using Match3Engine;
using SpecialEvents.Analytics;

/// <summary>
/// Sends the game's analytics events to the analytics SDK. It is registered with EventManager for
/// the product-movement events. The Valentine's event data objects go out through DevToDevSystem.
/// </summary>
public class AnalyticsController : MonoSingleton<AnalyticsController>, IProductMovementAnalytics, IChristmasAnalytics, IMultiOffersAnalytics, IVDAnalytics
{
    protected override void Init()
    {
        base.Init();
        DontDestroyOnLoad(gameObject);
        EventManager.Instance.AddHandlers(new[] { this });
    }

    private void OnDestroy()
    {
        EventManager.Instance.RemoveHandlers(new[] { this });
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

    private static int LevelId
    {
        get { return GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level(); }
    }

    private static bool IsDepositor
    {
        get { return StorageController.Instance.IAPHistory.IsDepositor(); }
    }

    private static int BundleVersion
    {
        get { return ResourceManager.GetGeneralSettings().MajorBundleVersionInt; }
    }

    public void OnVDStart()
    {
        DevToDevSystem.Instance.Custom(new VDStartDto { levelId = LevelId, isClientDepositor = IsDepositor, bundleVersion = BundleVersion });
    }

    public void OnVDFUE()
    {
        DevToDevSystem.Instance.Custom(new VDFUEDto { levelId = LevelId, isClientDepositor = IsDepositor, bundleVersion = BundleVersion });
    }

    public void OnVDPrize(string tier, string prize, string prizeType, int levelIdEvent)
    {
        DevToDevSystem.Instance.Custom(new VDPrizeDto { tier = tier, prize = prize, prizeType = prizeType, levelIdEvent = levelIdEvent, levelId = LevelId, isClientDepositor = IsDepositor, bundleVersion = BundleVersion });
    }

    public void OnVDX2Activate(int x2EndTime, int levelIdEvent, string sourceId)
    {
        DevToDevSystem.Instance.Custom(new VDX2ActivationDto { x2EndTime = x2EndTime, levelIdEvent = levelIdEvent, sourceId = sourceId, levelId = LevelId, isClientDepositor = IsDepositor, bundleVersion = BundleVersion });
    }

    public void OnVDElitePassShow(int isAuto)
    {
        DevToDevSystem.Instance.Custom(new VDElitePassShowDto { segments = GetUserSegments(), isAuto = isAuto, levelId = LevelId, isClientDepositor = IsDepositor, bundleVersion = BundleVersion });
    }

    public void OnVDElitePassPurchase(string price, string status)
    {
        DevToDevSystem.Instance.Custom(new VDElitePassPurchaseDto { segments = GetUserSegments(), price = price, result = status, levelId = LevelId, bundleVersion = BundleVersion });
    }

    /// <summary>
    /// The player's offer segments that are numbers; the others are left out.
    /// </summary>
    private static int[] GetUserSegments()
    {
        List<int> segments = new List<int>();
        foreach (string segment in GameManager.Managers.OfferManagerGetter.GetActiveSegemtns())
        {
            if (int.TryParse(segment, out int id))
            {
                segments.Add(id);
            }
        }
        return segments.ToArray();
    }
}
