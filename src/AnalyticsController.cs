/*
 * Turns game hooks into named custom analytics events and keeps itself alive across scenes. Init
 * registers this controller and a new LastChanceAnalyticsImpl with EventManager, and OnDestroy
 * removes that same array. Most methods fill a CustomEventParams and pass it to
 * Analytics.CustomEvent; the won and lost level events share TrackLevelEnd, and the island events
 * go through TrackIsland as name, value pairs. The Valentine's events build data objects for
 * DevToDevSystem, each stamped at send time with the default-mode level, the depositor flag and
 * the bundle version, read from the static properties below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using DevToDev;
using Christmas2019.Analytics;
using Game.Analytics;
using Match3Engine;
using SpecialEvents.Analytics;
using UnityEngine;

/// <summary>
/// Sends the game's analytics events to the analytics SDK. It is registered with EventManager for
/// the product-movement events, with the event handlers that send the special events' analytics;
/// the Valentine's event data objects go out through DevToDevSystem; the island's events are named as their hooks.
/// </summary>
public class AnalyticsController : MonoSingleton<AnalyticsController>, IProductMovementAnalytics, IChristmasAnalytics, IMultiOffersAnalytics, IVDAnalytics, IIslandAnalytics
{
    /// <summary>
    /// Holds the exact objects Init registered so OnDestroy removes the same ones; the
    /// LastChanceAnalyticsImpl created in Init is referenced only here and by EventManager.
    /// </summary>
    private object[] _handlers;

    protected override void Init()
    {
        base.Init();
        // Keeps the controller, and with it the handler registration, alive through scene loads.
        DontDestroyOnLoad(gameObject);
        // The LastChanceAnalyticsImpl must be registered here, because OnLastChanceOfferShowUp
        // reaches it only through EventManager.Call.
        EventManager.Instance.AddHandlers(_handlers = new object[] { this, ScriptableObject.CreateInstance<LastChanceAnalyticsImpl>() });
    }

    private void OnDestroy()
    {
        // Removes the array stored by Init rather than a new one, so EventManager drops the very
        // instances it was given.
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
        // Enums go out as their names, not their numbers; the trigger ids are passed as given.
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
        // Flags are sent as 1 or 0 here and throughout, not as booleans.
        eventParams.AddParam("auto", eventItem.IsAutoOpened ? 1 : 0);
        Analytics.CustomEvent("multiOfferShowUp", eventParams);
    }

    /// <summary>
    /// The older last-chance offer's show-up goes out as the newer one's (LastChanceAnalyticsImpl).
    /// </summary>
    public void OnLastChanceOfferShowUp(string prizeShowed, int timeToEnd, int isAuto)
    {
        // Goes to every ILastChanceAnalytics handler on EventManager; this class does not declare
        // that interface, so the call does not come back to this method.
        EventManager.Instance.Call<ILastChanceAnalytics>(x => x.OnLastChanceOfferShowUp(prizeShowed, timeToEnd, isAuto));
    }

    /// <summary>
    /// The start of a match-3 level, with the mechanics on its board.
    /// </summary>
    public void TrackLevelStart(int level, LevelStartAnalyticsData data)
    {
        // Mechanics are read from FieldAssistant's current field, so this must run once the
        // level's board data is loaded.
        var mechanics = new MechanicsCollector();
        mechanics.CollectMechanics(FieldAssistant.Instance.fieldData);
        var eventParams = new CustomEventParams();
        eventParams.AddParam("level", level);
        eventParams.AddParam("match3Type", data.match3Type.ToString());
        eventParams.AddParam("mechanics", mechanics.MechanicsToString());
        // Booster keys are cast to int; usages keyed 2 and 5 with counts 1 and 3 give "2:1;5:3".
        eventParams.AddParam("boosters", Join(data.boostUsage, b => (int)b.Key + ":" + b.Value));
        // The challenge id is left out when null or empty, so levels outside a tournament send no
        // such parameter.
        AddParamIfSet(eventParams, "challengeId", data.challengeId);
        Analytics.CustomEvent("levelStart", eventParams);
    }

    public void TrackLevelCompleted(int level, LevelEndAnalyticsData data)
    {
        TrackLevelEnd("levelCompleted", level, data);
    }

    /// <summary>
    /// A lost level, or one the player quit (completedType tells which).
    /// </summary>
    public void TrackLevelFailed(int level, LevelEndAnalyticsData data)
    {
        TrackLevelEnd("levelFailed", level, data);
    }

    public void TrackUseTurnsRefill(int packageIndex, int price)
    {
        var eventParams = new CustomEventParams();
        eventParams.AddParam("package", packageIndex);
        eventParams.AddParam("price", price);
        Analytics.CustomEvent("turnsRefill", eventParams);
    }

    public void TrackUseReturnLizard(int price)
    {
        var eventParams = new CustomEventParams();
        eventParams.AddParam("price", price);
        Analytics.CustomEvent("returnLizard", eventParams);
    }

    public void SendMatch3FUE(string key, int step)
    {
        var eventParams = new CustomEventParams();
        eventParams.AddParam("key", key);
        eventParams.AddParam("step", step);
        Analytics.CustomEvent("match3Fue", eventParams);
    }

    public void TrackTournamentTutorialSequence(int step)
    {
        var eventParams = new CustomEventParams();
        eventParams.AddParam("step", step);
        Analytics.CustomEvent("tournamentTutorial", eventParams);
    }

    /// <summary>
    /// Goals go as "id:collected/need" and boosters as "type:uses", joined with ";"; values not set
    /// (no streak, no recovery time, no A/B group) are left out.
    /// </summary>
    private static void TrackLevelEnd(string eventName, int level, LevelEndAnalyticsData data)
    {
        var eventParams = new CustomEventParams();
        eventParams.AddParam("level", level);
        eventParams.AddParam("completedType", data.completedType.ToString());
        eventParams.AddParam("match3Type", data.match3Type.ToString());
        AddParamIfSet(eventParams, "match3Key", data.match3Key);
        // Only the calendar day is kept; the time of day is dropped.
        eventParams.AddParam("levelDate", data.levelDate.ToString("yyyy-MM-dd"));
        eventParams.AddParam("tutorial", data.isTutorial ? 1 : 0);
        // A null goal list becomes an empty one, so "goals" is sent as an empty string; goal 3
        // with 7 of 10 collected reads "3:7/10".
        eventParams.AddParam("goals", Join(data.collectProgress ?? new List<CollectingProgressData>(), g => g.id + ":" + g.collected + "/" + g.need));
        eventParams.AddParam("movesLeft", data.movesLeftTotal);
        eventParams.AddParam("movesTotal", data.movesTotal);
        eventParams.AddParam("duration", data.durationSeconds);
        // Same booster format as TrackLevelStart, so start and end events can be matched by type.
        eventParams.AddParam("boosters", Join(data.boostUsage, b => (int)b.Key + ":" + b.Value));
        eventParams.AddParam("infinityBoosterUsed", data.isInfinityBoosterUsed ? 1 : 0);
        eventParams.AddParam("refills", data.refillCount);
        eventParams.AddParam("coinsSpent", data.coinsSpent);
        eventParams.AddParam("goldValue", data.goldValue);
        eventParams.AddParam("coinsEarned", data.coinsEarned);
        eventParams.AddParam("gross", data.gross);
        eventParams.AddParam("newDepositor", data.newDepositor ? 1 : 0);
        eventParams.AddParam("depositor", data.isDepositor ? 1 : 0);
        eventParams.AddParam("infinityLivesOnStart", data.infinityLivesOnStart);
        AddParamIfSet(eventParams, "abGroup", data.abGroup);
        // Nullable values are sent only when set, so an unset streak or recovery time is absent
        // rather than zero.
        if (data.streakStep.HasValue)
            eventParams.AddParam("streakStep", data.streakStep.Value);
        if (data.noHeartsRecoveryTimeLeft.HasValue)
            eventParams.AddParam("noHeartsRecoveryTimeLeft", data.noHeartsRecoveryTimeLeft.Value);
        Analytics.CustomEvent(eventName, eventParams);
    }

    private static string Join<T>(IEnumerable<T> items, Func<T, string> format)
    {
        // Joins with ";" and no trailing separator; an empty sequence gives an empty string.
        return string.Join(";", items.Select(format));
    }

    private static void AddParamIfSet(CustomEventParams eventParams, string key, string value)
    {
        // Both null and empty strings count as not set.
        if (!string.IsNullOrEmpty(value))
            eventParams.AddParam(key, value);
    }

    private static int LevelId
    {
        // The level reached in default match-3 mode, read when the event is sent, not the level
        // the event concerns (that is levelIdEvent).
        get { return GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level(); }
    }

    private static bool IsDepositor
    {
        // Read from the save's purchase history at send time.
        get { return StorageController.Instance.IAPHistory.IsDepositor(); }
    }

    private static int BundleVersion
    {
        get { return ResourceManager.GetGeneralSettings().MajorBundleVersionInt; }
    }

    public void OnVDStart()
    {
        // Each Valentine's data object is filled with the shared fields at the moment of the call.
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
        // Segments are recomputed on each show, so a change of the player's segments appears in
        // the next event.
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
        // Reads the offer manager's active segments each call; nothing is cached.
        foreach (string segment in GameManager.Managers.OfferManagerGetter.GetActiveSegemtns())
        {
            // Segments that are not whole numbers are dropped: "12", "vip", "7" give [12, 7].
            if (int.TryParse(segment, out int id))
            {
                segments.Add(id);
            }
        }
        return segments.ToArray();
    }

    public void OnIslandFueMapsIconShow()
    {
        TrackIsland("islandFueMapsIconShow");
    }

    public void OnIslandFueMapsIconClick()
    {
        TrackIsland("islandFueMapsIconClick");
    }

    public void OnIslandFueMapsDialogShow()
    {
        TrackIsland("islandFueMapsDialogShow");
    }

    public void OnIslandFueMapsDialogClick()
    {
        TrackIsland("islandFueMapsDialogClick");
    }

    public void OnIslandFueComicsStart()
    {
        TrackIsland("islandFueComicsStart");
    }

    public void OnIslandFueComicsComplete()
    {
        TrackIsland("islandFueComicsComplete");
    }

    public void OnIslandFueJournalIconShow()
    {
        TrackIsland("islandFueJournalIconShow");
    }

    public void OnIslandFueJournalIconClick()
    {
        TrackIsland("islandFueJournalIconClick");
    }

    public void OnIslandFueQuestIconShow()
    {
        TrackIsland("islandFueQuestIconShow");
    }

    public void OnIslandFueQuestIconClick()
    {
        TrackIsland("islandFueQuestIconClick");
    }

    public void OnChangeScene(string scene_name)
    {
        // Parameter names are passed as snake_case strings, then the value, matching TrackIsland's
        // name, value order.
        TrackIsland("changeScene", "scene_name", scene_name);
    }

    public void OnIslandLoad(bool initial_load = false)
    {
        // The bool goes out as the string "1" or "0", since TrackIsland takes only strings.
        TrackIsland("islandLoad", "initial_load", initial_load ? "1" : "0");
    }

    public void IslandEventInfoPopUpClose()
    {
        TrackIsland("islandEventInfoPopUpClose");
    }

    public void IslandEventInfoPopUpConfirm()
    {
        TrackIsland("islandEventInfoPopUpConfirm");
    }

    public void IslandEventIconClose()
    {
        TrackIsland("islandEventIconClose");
    }

    public void IslandEventIconConfirm()
    {
        TrackIsland("islandEventIconConfirm");
    }

    public void OnIslandCollectionRedirect(string item_name)
    {
        TrackIsland("islandCollectionRedirect", "item_name", item_name);
    }

    public void OnIslandInternetPopUp(string window, string button_click)
    {
        // Two pairs: window then button_click, each name followed by its value.
        TrackIsland("islandInternetPopUp", "window", window, "button_click", button_click);
    }

    /// <summary>
    /// An island event with its string parameters, given as name, value pairs.
    /// </summary>
    private static void TrackIsland(string eventName, params string[] parameters)
    {
        var eventParams = new CustomEventParams();
        // Steps two at a time and stops while a full pair remains; a trailing name with no value
        // is dropped, so ("window", "main", "button_click") sends only window=main, and no
        // parameters sends the event with none.
        for (int i = 0; i + 1 < parameters.Length; i += 2)
        {
            eventParams.AddParam(parameters[i], parameters[i + 1]);
        }
        Analytics.CustomEvent(eventName, eventParams);
    }
}
