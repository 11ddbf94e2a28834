/*
 * Checks the shipped "last chance" special event end to end. The facts cover when it starts and
 * opens its offer dialog, and when it counts as available. They also cover how its icon, redirect
 * and no-connection dialogs behave on the island and in the garden, how reference prices are
 * shown, and what a store purchase grants and records. Every fact goes through AtEventTime, which
 * starts the test game, optionally moves to the island, shifts DateTimeUtils to the event's start
 * and clears recorded analytics; EngineLoop frames then let the event react. The static helpers
 * look the event, its dialog and the last analytics payload up anew on each use, so they see
 * objects recreated by a reboot or scene load. Each fact resets DateTimeUtils.Shift in finally, as
 * it is static and would leak into later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using DevToDev;
using GameDevWare.Serialization;
using GoldOffers;
using SpecialEvents.LastChance;
using TMPro;
using TriggerOffers;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class LastChanceTests
{
    private static IDialogManager Dialogs => ManagerLocator.Get<IDialogManager>();

    /// <summary>
    /// Looked up by id on each access, so after TestGame.Boot it returns the event of the new run.
    /// </summary>
    private static LastChanceEventItem Event => (LastChanceEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("last_chance");

    /// <summary>
    /// Null while the offer dialog has not been created, which several asserts rely on.
    /// </summary>
    private static LastChanceOfferDialog Dialog => Dialogs.GetDialogByName<LastChanceOfferDialog>("LastChanceOfferDialog");

    /// <summary>
    /// The payload of the most recently recorded analytics event with that key; Enumerable.Last
    /// throws when none was recorded.
    /// </summary>
    private static Dictionary<string, object> Last(string analyticsEvent) => Analytics.Recorded.Last(x => x.Key == analyticsEvent).Value.Values;

    /// <summary>The running game (in the garden unless told), the clock moved into the shipped event's time.</summary>
    private static LastChanceEventItem AtEventTime(bool island = false)
    {
        TestGame.Start();
        if (island)
        {
            // Loads the island and waits, within the limit of 300, until its scene is current and
            // fully loaded.
            GameController.Instance.LoadIsland();
            Assert.True(EngineLoop.Until(() => GameManager.SceneModule.CurrentScene == "Island" && GameManager.SceneModule.LoadingProgress >= 1f, 300));
        }
        LastChanceEventItem item = Event;
        // The event must not be available before the shift, so availability in each fact comes
        // from the moved clock.
        Assert.False(item.IsAvailable());
        // Shift is an offset from real time, so from here GetCurrentTime returns the event's
        // StartTime.
        DateTimeUtils.Shift = item.StartTime - DateTimeUtils.GetCurrentTime();
        // Clearing lets Last see only events recorded from this point on.
        Analytics.Recorded.Clear();
        return item;
    }

    /// <summary>
    /// Builds one offer as JSON for ReadData: the given id, the new-generation dialog as its view,
    /// and a single product of type lastChanceProductType with the given name, bought through the
    /// last_chance_small store key.
    /// </summary>
    private static string Offer(int id, string name) => "{\"Id\": " + id + ", \"ViewAsset\": \"LastChanceOfferDialog\", \"AllProducts\": [{\"_t\": \"lastChanceProductType\", \"name\": \"" + name + "\", \"purchase\": {\"productKey\": \"last_chance_small\"}}]}";

    /// <summary>
    /// Wraps the offers in the list ReadData reads; with no arguments it yields an empty Offers
    /// list.
    /// </summary>
    private static string Offers(params string[] offers) => "{\"Offers\": [" + string.Join(",", offers) + "]}";

    private static void Click(Component view) => view.GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();

    /// <summary>
    /// Only active views count, so views in a closed or hidden dialog are not picked up.
    /// </summary>
    private static List<ViewPurchase> Purchases => UnityEngine.Object.FindObjectsOfType<ViewPurchase>().Where(x => x.gameObject.activeInHierarchy).ToList();

    [Fact]
    public void TheEventStartsOnceInTheGardenWithItsOfferAndIsAvailableOnlyWhileAProductCanBeBought()
    {
        try
        {
            LastChanceEventItem item = AtEventTime();
            // One frame at the start time is enough for the event to start and open its dialog
            // with two purchase views.
            EngineLoop.Frame();
            Assert.True(Dialog.IsOpened);
            Assert.Equal(2, Purchases.Count);
            Dictionary<string, object> showUp = Last("ValentLastChanceShowUp");
            // prize_showed joins the shown product names, each followed by a comma.
            Assert.Equal("coins_1000,coins_5000,", showUp["prize_showed"]);
            Assert.Equal(1, showUp["is_auto"]);
            // time_to_end is the event's duration, less up to one second that may pass before it
            // is reported.
            Assert.InRange((int)showUp["time_to_end"], item.EndTime - item.StartTime - 1, item.EndTime - item.StartTime);
            Assert.Equal(GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level(), showUp["level_id"]);
            // Nothing has been bought yet, so the player is not a depositor.
            Assert.Equal(0, showUp["is_client_depositor"]);

            // Started once: the state is saved, and a new run does not start it again.
            StorageController.Instance.SaveAll();
            SpecialEventSaveItem saved = Json.Deserialize<SpecialEventSaveItem>(StorageController.Instance.SavesData.SpecialEvents.Data["last_chance"]);
            // The pack index holds the shown offer's id, 7 for the shipped offer, and Started is
            // 1.
            Assert.Equal(7, saved.GetValue(SpecialEventSaveKey.MultiOfferCurrentPackIndex));
            Assert.Equal(1, saved.GetValue(SpecialEventSaveKey.Started));
            // After a reboot and three frames no offer dialog exists, yet the event is still
            // available.
            TestGame.Boot();
            EngineLoop.Frames(3);
            Assert.Null(Dialog);
            item = Event;
            Assert.True(item.IsAvailable());

            // Every product must be sold by the store, and one at least unbought.
            GoldOffer offer = item.Data.Offers[0];
            // A key the store does not sell makes the whole event unavailable; the second
            // product's real key is last_chance_big.
            offer.AllProducts[1].Purchase.productKey = "gone";
            Assert.False(item.IsAvailable());
            offer.AllProducts[1].Purchase.productKey = "last_chance_big";
            IAPHistory history = StorageController.Instance.IAPHistory;
            // Buying one product keeps the event available; buying the second ends it.
            history.AddNewPurchase(offer.AllProducts[0].Purchase.Product, new SourceParameters());
            Assert.True(item.IsAvailable());
            history.AddNewPurchase(offer.AllProducts[1].Purchase.Product, new SourceParameters());
            Assert.False(item.IsAvailable());

            // No offer, or past its time: not available.
            item.ReadData(Offers());
            Assert.False(item.IsAvailable());
            // Adding the duration to the shift puts the clock at EndTime.
            DateTimeUtils.Shift += item.EndTime - item.StartTime;
            Assert.False(item.IsAvailable());
        }
        finally
        {
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void TheIconRemembersTheOfferAndOpensItOutsideTheGardenItNeedsAConnection()
    {
        try
        {
            LastChanceEventItem item = AtEventTime(true);
            EngineLoop.Frame(); // started: its icon is on the game screen, and the redirect dialog is declined
            Dialogs.GetDialogByName<RedirectToSceneDialog>("RedirectToSceneDialog").Close();
            UILastChanceIconLan icon = UIMainController.Instance.MainUIDialog.icons.GetComponentInChildren<UILastChanceIconLan>();
            // On the island the icon opens the no-connection dialog instead of the offer and
            // records UIRoot and EventIcon as the payload's values.
            icon.OnButtonClick();
            var noConnection = Dialogs.GetDialogByName<IslandNoConnectionDialog>("IslandNoConnectionDialog");
            Assert.True(noConnection.IsOpened);
            Assert.Equal(new object[] { "UIRoot", "EventIcon" }, Last("islandInternetPopUp").Values);
            Assert.Null(Dialog);

            // In the garden the icon queues the offer: it waits behind the dialog the icon opened by itself.
            GameController.Instance.LoadGarden();
            Assert.True(EngineLoop.Until(() => GameManager.SceneModule.CurrentScene == "GardenScene" && GameManager.SceneModule.LoadingProgress >= 1f, 300));
            icon.OnButtonClick();
            EngineLoop.Frames(2);
            // The null-conditional keeps this assert valid whether the dialog is not yet created
            // or created but closed.
            Assert.False(Dialog?.IsOpened == true);
            // Closing the no-connection dialog at once lets the queued offer open, and the
            // redirect dialog stays closed.
            noConnection.CloseImmideatly();
            // The saved offer id is preferred to the first available offer, and the click keeps the one shown.
            Assert.True(Dialog.IsOpened);
            Assert.False(Dialogs.GetDialogByName<RedirectToSceneDialog>("RedirectToSceneDialog").IsOpened);
            Dialog.Close();
            // With offers 3 and 7 read, the icon shows 7, the id saved when the event started, and
            // is_auto is 0 because the icon opened it.
            item.ReadData(Offers(Offer(3, "three"), Offer(7, "seven")));
            icon.OnButtonClick();
            Assert.True(Dialog.IsOpened);
            Assert.Equal("seven,", Last("ValentLastChanceShowUp")["prize_showed"]);
            Assert.Equal(0, Last("ValentLastChanceShowUp")["is_auto"]);
            Dialog.Close();
            // When the saved id is no longer among the offers, the icon falls back to offer 3, and
            // saving stores 3 as the new pack index.
            item.ReadData(Offers(Offer(3, "three")));
            icon.OnButtonClick();
            Assert.Equal("three,", Last("ValentLastChanceShowUp")["prize_showed"]);
            StorageController.Instance.SaveAll();
            Assert.Equal(3, Json.Deserialize<SpecialEventSaveItem>(StorageController.Instance.SavesData.SpecialEvents.Data["last_chance"]).GetValue(SpecialEventSaveKey.MultiOfferCurrentPackIndex));
        }
        finally
        {
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void OutsideTheGardenTheStartRedirectsToTheGardenFirst()
    {
        try
        {
            // Starting on the island opens the redirect dialog rather than the offer.
            AtEventTime(true);
            EngineLoop.Frame();
            RedirectToSceneDialog redirect = Dialogs.GetDialogByName<RedirectToSceneDialog>("RedirectToSceneDialog");
            Assert.True(redirect.IsOpened);
            Assert.Equal("This event is waiting for you in the garden.", redirect.messageText.text);
            Assert.Null(Dialog);

            // Confirming loads the garden, where the offer opens on its own, so is_auto is 1
            // again.
            redirect.confirmButton.onClick.Invoke();
            Assert.True(EngineLoop.Until(() => Dialog != null && Dialog.IsOpened, 300));
            Assert.Equal("GardenScene", GameManager.SceneModule.CurrentScene);
            Assert.Equal(1, Last("ValentLastChanceShowUp")["is_auto"]);
        }
        finally
        {
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void TheReferencePriceIsTheShopCoinPriceElseTwiceTheOfferAmount()
    {
        try
        {
            LastChanceEventItem item = AtEventTime();
            List<IGoldOfferProduct> products = item.Data.Offers[0].AllProducts;
            // Both products get the last_chance_big key, so both views show the 9.99 price
            // asserted below.
            products[0].Purchase.productKey = "last_chance_big";
            ((SingleGoldOfferProduct)products[0]).Name = "BenchWhite";
            ((SingleGoldOfferProduct)products[1]).Name = "PetDog";
            EngineLoop.Frame();
            // 9.99 counts as 9; BenchWhite costs 300 coins in the shop, PetDog has no coin price.
            Assert.Equal(new[] { "300", "18" }, Purchases.Select(x => x.GetComponentInChildren<FormatTextSetter>().GetComponentInChildren<TMP_Text>().text));
            // Every purchase view is the last-chance subclass of ViewPurchase.
            Assert.All(Purchases, x => Assert.IsType<SpecialEvents.LastChance.LastChanceViewPurchace>(x));
            Assert.Equal(new[] { "9.99", "9.99" }, Purchases.Select(x => x.priceText.text));
            ((SingleGoldOfferProduct)products[1]).Name = "coins";
            Dialog.Close();
            // A frame between closing and reopening lets the closed dialog finish before
            // OnIconClick.
            EngineLoop.Frame();
            Event.OnIconClick();
            Assert.Equal("18", Purchases[1].GetComponentInChildren<FormatTextSetter>().GetComponentInChildren<TMP_Text>().text);
        }
        finally
        {
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void APurchaseThroughTheStoreGrantsRecordsAndIsReportedOnlyOncePaid()
    {
        try
        {
            AtEventTime();
            EngineLoop.Frame();
            int coins = StorageController.Instance.Progress.Coins;
            var store = (MobileStorePaymentSystem)IapController.Instance.PaymentSystem;
            // Without Billing.Paid the purchase fails: coins, depositor state, analytics and
            // pending receipts all stay unchanged.
            Click(Purchases[0]);
            Assert.Equal(coins, StorageController.Instance.Progress.Coins);
            Assert.False(StorageController.Instance.IAPHistory.IsDepositor());
            Assert.DoesNotContain(Analytics.Recorded, x => x.Key == "ValentLastChancePurchase");
            Assert.Empty(store.PendingReceipts);

            // Once paid, the first product grants 1000 coins, which the dialog's coin counter
            // shows at once.
            Billing.Paid = true;
            Click(Purchases[0]);
            // Its receipt waits for the game server, which is offline and validates none.
            EventManager.Instance.Call<IGameServerEventHandler>(x => x.OnCheckDataReceived(new CheckData()));
            // The receipt stays pending because no validation came back.
            Assert.Single(store.PendingReceipts);
            Assert.Equal(coins + 1000, StorageController.Instance.Progress.Coins);
            Assert.Equal((coins + 1000).ToString(), Dialog.GetComponentsInChildren<TMP_Text>().First(x => x.name == "_coinsCountTextElement").text);
            // The bought product is consumed and its view removed, while the event stays available
            // with one product left.
            Assert.True(Event.Data.Offers[0].AllProducts[0].IsConsumed());
            Assert.Equal(1, Purchases.Count);
            Assert.True(Dialog.IsOpened && Event.IsAvailable());
            Dictionary<string, object> purchase = Last("ValentLastChancePurchase");
            Assert.Equal("coins_1000", purchase["prize"]);
            Assert.Equal(2, purchase["coins_price"]);
            // The purchase event now reports the player as a depositor.
            Assert.Equal(1, purchase["is_client_depositor"]);

            // Buying the last product grants 5000 more coins, closes the dialog and ends
            // availability.
            Click(Purchases[0]);
            Assert.Equal(coins + 6000, StorageController.Instance.Progress.Coins);
            Assert.False(Dialog.IsOpened);
            Assert.False(Event.IsAvailable());
        }
        finally
        {
            Billing.Paid = false;
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void TheOfferDialogsOfBothGenerationsTellOfEachCloseOnce()
    {
        try
        {
            LastChanceEventItem item = AtEventTime();
            EngineLoop.Frame();
            // The automatic offer is closed so the older generation's dialog is checked on its
            // own.
            Dialog.Close();
            // The older generation's shipped event runs the week after, and opens its offer as it starts.
            SpecialEventItem old = GameController.Instance.SpecialEvents.GetSpecialItemById("last_chance_2019");
            DateTimeUtils.Shift += old.StartTime - DateTimeUtils.GetCurrentTime();
            EngineLoop.Frame();
            Assert.True(Dialogs.GetDialogByName<BaseDialog>("OldLastChanceOfferDialog").IsOpened);
            // The older dialog reports through the same ValentLastChanceShowUp event.
            Assert.Equal("coins_1000,", Last("ValentLastChanceShowUp")["prize_showed"]);
            Dialogs.GetDialogByName<BaseDialog>("OldLastChanceOfferDialog").Close();
            int closes = 0;
            // Each event's icon opens its dialog twice, and a close handler is added on every
            // opening before the dialog is closed.
            foreach (var (offerEvent, dialog) in new (SpecialEventItem, string)[] { (item, "LastChanceOfferDialog"), (old, "OldLastChanceOfferDialog") })
            {
                for (int i = 0; i < 2; i++)
                {
                    offerEvent.OnIconClick();
                    BaseDialog view = Dialogs.GetDialogByName<BaseDialog>(dialog);
                    Assert.True(view.IsOpened);
                    ((IViewGoldOffer)view).OnCloseButtonClickEvent += x => closes++;
                    view.Close();
                }
            }
            // Two dialogs opened twice give four closes; with a handler added on every opening, a
            // count of exactly four means no close was reported more than once.
            Assert.Equal(4, closes);
            // The older dialog is the Christmas2019 class, distinct from the new-generation
            // LastChanceOfferDialog.
            Assert.IsType<Christmas2019.LastChanceOfferDialog>(Dialogs.GetDialogByName<BaseDialog>("OldLastChanceOfferDialog"));
            EngineLoop.Frame();
            // After a frame no purchase view is active, since both dialogs are closed.
            Assert.Empty(Purchases);
        }
        finally
        {
            DateTimeUtils.Shift = 0;
        }
    }
}
