/*
 * Runs the special events with the clock shifted into the Christmas events' window and checks them
 * through their dialogs, icons and saved state: the start dialog's routing to missing steps, the
 * shop spending event points, the game-screen icon and its point flight, the tutorial's three
 * steps, and the multi-offer's packs and reward. Each of these facts resets DateTimeUtils.Shift to
 * 0 in finally, so later facts read the real clock even after a failed assert. TestGame.Boot
 * reloads the game from its save to check what was kept. Two further facts cover the hearts reward
 * animation and a discount view read from JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Core;
using Assets.Scripts.Quests;
using Christmas2019;
using GameDevWare.Serialization;
using Match3Engine;
using RSG;
using TMPro;
using TriggerOffers;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class SpecialEventsTests
{
    private static IDialogManager Dialogs
    {
        // Looked up through ManagerLocator on every access rather than held, so it is found again
        // after TestGame.Boot.
        get { return ManagerLocator.Get<IDialogManager>(); }
    }

    private static T Part<T>(Component root, string path) where T : Component
    {
        // Finds a descendant by a slash-separated path; a wrong path makes Find return null and
        // the call throw, which fails the fact.
        return root.transform.Find(path).GetComponent<T>();
    }

    private static bool IsOpen(string dialog)
    {
        // False both when the dialog was never created and when it exists but is closed.
        BaseDialog found = Dialogs.GetDialogByName<BaseDialog>(dialog);
        return found != null && found.IsOpened;
    }

    /// <summary>The game on 22 Dec 2019, while the shipped Christmas events run (TestGame.Clear moves the clock back).</summary>
    private static GameController StartAtChristmas()
    {
        GameController game = TestGame.Start();
        // Shifts the game clock by the gap between a fixed Unix-seconds instant and now, so time
        // read through DateTimeUtils lands on that instant; callers reset Shift in finally.
        DateTimeUtils.Shift = 1577000000 - (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        return game;
    }

    /// <summary>The time left as shown a moment ago.</summary>
    private static void AssertTimer(SpecialEventItem item, TMP_Text timer)
    {
        int left = item.GetSecondsLeft();
        // The label may have been written up to a second earlier, when one more second was left,
        // so either format is accepted.
        Assert.Contains(timer.text, new[] { UiTimer.Format(left), UiTimer.Format(left + 1) });
    }

    private static ChristmasEventItem Christmas(GameController game)
    {
        // The cast throws if this id belongs to an event of another type; taking the game as an
        // argument lets a fact read a rebooted game's copy.
        return (ChristmasEventItem)game.SpecialEvents.GetSpecialItemById("christmas2019");
    }

    [Fact]
    public void ChristmasStartDialogSendsThePlayerToTheMissingStepOrStartsTheEvent()
    {
        try
        {
            GameController game = StartAtChristmas();
            ChristmasEventItem christmas = Christmas(game);
            Assert.True(christmas.IsAvailable());
            Quest quest = QuestSystem.Instance.GetQuestByName("L1D1Q2Fountain");

            // The icon opens the start dialog until the event is started; the accept button closes it after routing.
            string Accept()
            {
                Dialogs.CloseAllOpenedDialogs(null);
                // Two frames for the closed dialogs to finish before the icon opens the start
                // dialog again.
                EngineLoop.Frames(2);
                christmas.OnIconClick();
                var start = Dialogs.GetDialogByName<ChristmasStartDialog>("ChristmasStartDialog");
                string text = Part<TextMeshProUGUI>(start, "_overviewText").text;
                start.OnAcceptButtonClick();
                Assert.False(start.IsOpened);
                return text;
            }

            // With both steps missing, the text names both and accept sends the player to the
            // level start first.
            Assert.Equal("Pass 2 more levels and finish 1 more quests to join the Christmas event.", Accept());
            Assert.True(IsOpen("Match3StartDialog"));
            StorageController.Instance.Progress.Stars = 1;
            // With a star earned, the same missing steps route to the journal instead.
            Accept();
            Assert.True(Dialogs.GetDialogByName<JournalDialog>("JournalDialog").IsOpened);

            quest.Status = Quest.State.Complete;
            // With only levels missing, the text names just them and accept opens the level start,
            // not the journal.
            Assert.Equal("Pass 2 more levels to join the Christmas event.", Accept());
            Assert.True(IsOpen("Match3StartDialog") && !IsOpen("JournalDialog"));

            quest.Status = Quest.State.Available;
            // Level 3 meets the level requirement, leaving only the quest; accept opens the
            // journal and the event is still not started.
            StorageController.Instance.Progress.Match3Level = 3;
            Assert.Equal("Finish 1 more quests to join the Christmas event.", Accept());
            Assert.True(IsOpen("JournalDialog") && !IsOpen("Match3StartDialog"));
            Assert.False(christmas.IsUserStartEvent());

            quest.Status = Quest.State.Complete;
            // With both steps done, accept starts the event and opens its dialog.
            Assert.StartsWith("Christmas is here!", Accept());
            Assert.True(christmas.IsUserStartEvent() && IsOpen("ChristmasEventDialog"));

            // Started (and saved): the icon now opens the event's dialog.
            Assert.True(Christmas(TestGame.Boot()).IsUserStartEvent());
            // GameController.Instance is now the rebooted game, whose icon goes straight past the
            // start dialog.
            Christmas(GameController.Instance).OnIconClick();
            Assert.True(IsOpen("ChristmasEventDialog") && !IsOpen("ChristmasStartDialog"));
        }
        finally
        {
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void ChristmasShopListsItsLotsAndATileBuysWithTheEventPoints()
    {
        try
        {
            GameController game = StartAtChristmas();
            ChristmasEventItem christmas = Christmas(game);
            Dialogs.Open<ChristmasEventDialog>("ChristmasEventDialog", null, christmas);
            var dialog = Dialogs.GetDialogByName<ChristmasEventDialog>("ChristmasEventDialog");
            List<UIChristmasShopElement> tiles = dialog.GetComponentInChildren<UIChristmasShopContainer>().GetShopItems();
            Assert.Equal(new[] { "ChristmasTree", "SnowmanStatue" }, tiles.Select(x => x.Origin.Id));
            // The tree costs 100 and the statue 300.
            Assert.Equal(new[] { "100", "300" }, tiles.Select(x => Part<TextMeshProUGUI>(x, "_priceText").text));

            // Not enough points: nothing is bought.
            tiles[0].PurchaseElement();
            Assert.True(game.MagicBox.GetShopElementById("ChristmasTree").Locked);

            // A won level brings points; the tile buys the lot with them and the list is rebuilt, not stacked.
            christmas.GetPart<ChristmasPointsPart>().pointsForWin = 150;
            // 150 points for the win; the lost level adds none.
            christmas.GetPart<ChristmasPointsPart>().OnLevelWasFinished(new LevelFinishData { win = true });
            christmas.GetPart<ChristmasPointsPart>().OnLevelWasFinished(new LevelFinishData { win = false });
            tiles[0].PurchaseElement();
            // Buying the 100-point tree from 150 leaves 150 − 100 = 50, which the points label
            // shows.
            Assert.False(game.MagicBox.GetShopElementById("ChristmasTree").Locked);
            Assert.Equal("50", Part<TMP_Text>(dialog, "_pointsText").text);
            // Reading the container again still gives two tiles, so the purchase rebuilt the list
            // rather than adding to it.
            Assert.Equal(2, dialog.GetComponentInChildren<UIChristmasShopContainer>().GetShopItems().Count);
            Assert.True(tiles[0].transform.Find("_purchasedBack").gameObject.activeSelf);

            game = TestGame.Boot();
            // After the reboot, the 50 points and the unlocked tree come back from the save.
            Assert.Equal(50, Christmas(game).GetCollectedPointsFromSave());
            Assert.False(game.MagicBox.GetShopElementById("ChristmasTree").Locked);
        }
        finally
        {
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void ChristmasIconIsOnTheGameScreenWhileTheEventRunsAndFliesThePointsAddedSinceItLastLooked()
    {
        try
        {
            ChristmasEventItem christmas = Christmas(StartAtChristmas());
            // Turns on the points modifier, which the icon shows through its modifier view.
            christmas.ActivateModificator(60);
            EngineLoop.Frame();
            Transform icons = UIMainController.Instance.MainUIDialog.icons.transform;
            var icon = icons.GetComponentInChildren<UIChristmasIconLan>();
            GameObject flyText = icon.transform.Find("_flyTextPrefab").gameObject;
            Assert.True(icon.transform.Find("_modificatorView").gameObject.activeSelf);

            // A pack's modifier doubles the points: a won level's 10 fly as "+20", once.
            christmas.GetPart<ChristmasPointsPart>().OnLevelWasFinished(new LevelFinishData { win = true });
            EngineLoop.Frames(31);
            Assert.Equal("+20", flyText.GetComponent<TextMeshProUGUI>().text);
            // Once shown, the pending modified points go back to 0, so the same 20 do not fly
            // again.
            Assert.Equal(0, christmas.LastAddedScoresIncludeMod);
            Assert.Equal(20, christmas.GetCollectedPointsFromSave());
            // One flying object sits under the reward animation controller while the points fly;
            // 20 frames later it is gone.
            Assert.Equal(1, RewardAnimController.Instance.transform.childCount);
            AssertTimer(christmas, Part<TMP_Text>(icon, "_timerText"));
            EngineLoop.Frames(20);
            Assert.Equal(0, RewardAnimController.Instance.transform.childCount);

            // Its click opens the event's start dialog; once the event is over, the icon goes.
            icon.OnButtonClick();
            // The player has not started the event yet, so the icon opens the start dialog.
            Assert.True(IsOpen("ChristmasStartDialog"));
            Assert.Equal(2, icons.GetComponentsInChildren<UISpecialEventIcon>().Length); // with the multi-offer's
            // Moving the clock forward by the time left ends the event; within two frames both
            // icons are removed.
            DateTimeUtils.Shift += christmas.GetSecondsLeft();
            EngineLoop.Frames(2);
            Assert.Empty(icons.GetComponentsInChildren<UISpecialEventIcon>());
        }
        finally
        {
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void ChristmasTutorialHighlightsCurrencyShopAndPlayButtonInTurn()
    {
        try
        {
            // Without the event's dialog there is nothing to show: the tutorial closes.
            StartAtChristmas();
            Dialogs.Open<GameFUEDialog>("ChristmasFUEDialog");
            Assert.False(IsOpen("ChristmasFUEDialog"));

            ChristmasEventItem christmas = Christmas(GameController.Instance);
            var roots = Dialogs.GetDialog<ChristmasEventDialog>("ChristmasEventDialog").GetComponent<UIFUEChristmasDialogRootHelper>();
            roots.currencyRoot.position = new Vector3(1, 0, 0);
            roots.shopPanelRoot.position = new Vector3(2, 0, 0);
            // The three anchors the tutorial points at, placed at x = 1, 2 and 3 to tell the steps
            // apart.
            roots.playBRoot.position = new Vector3(3, 0, 0);
            var fue = Dialogs.GetDialog<GameFUEDialog>("ChristmasFUEDialog");
            Transform mask = Part<Transform>(fue, "Currency/CircleMask");

            // The event's dialog, from the icon once the event is started, opens the tutorial the first time only.
            christmas.OnUserStartEvent();
            EngineLoop.Frame();
            UIMainController.Instance.MainUIDialog.icons.GetComponentInChildren<UIChristmasIconLan>().OnButtonClick();
            // The tutorial counts as completed as soon as it opens, which keeps it from opening
            // again; its first mask sits on the currency anchor at x = 1.
            Assert.True(fue.IsOpened && christmas.IsFueCompleted());
            Assert.Equal(1, mask.position.x);
            roots.currencyRoot.position = new Vector3(5, 0, 0);
            EngineLoop.Frame();
            // While its step is shown, the mask follows the anchor each frame: moved to 5, it
            // reads 5.
            Assert.Equal(5, mask.position.x);

            fue.OnScreenClick();
            // A click moves to the shop step, showing its panel and hiding the currency one; that
            // step's mask is on the shop anchor at 2.
            Assert.True(fue.transform.Find("ShopPanel").gameObject.activeSelf && !fue.transform.Find("Currency").gameObject.activeSelf);
            Assert.Equal(2, Part<Transform>(fue, "ShopPanel/CircleMask").position.x);
            roots.currencyRoot.position = new Vector3(6, 0, 0);
            EngineLoop.Frame();
            Assert.Equal(5, mask.position.x); // no longer follows the currency

            // Cleared so that the step's analytics event can be checked as the only one recorded.
            DevToDev.Analytics.Recorded.Clear();
            fue.OnScreenClick();
            Assert.Equal(3, Part<Transform>(fue, "PlayButton/CircleMask").position.x);
            // The play-button step, at 3, records one christmasFue event.
            Assert.Equal("christmasFue", DevToDev.Analytics.Recorded.Single().Key);
            fue.OnScreenClick();
            // A further click closes the tutorial.
            Assert.False(fue.IsOpened);
        }
        finally
        {
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void MultiOfferDialogShowsItsOfferAndPlaysTheLastPackBeforeTheReward()
    {
        try
        {
            GameController game = StartAtChristmas();
            var offer = (MultiOfferEventItem)game.SpecialEvents.GetSpecialItemById("christmasMultiOffer");
            MultiOfferEventDialogNew dialog = null;
            // The balance before any pack, the base for the later sums.
            int coins = StorageController.Instance.Progress.Coins;

            ChristmasMultiOfferPackView[] Open()
            {
                DevToDev.Analytics.Recorded.Clear();
                offer.OnIconClick();
                // Every opening records exactly one multiOfferShowUp event.
                Assert.Equal("multiOfferShowUp", DevToDev.Analytics.Recorded.Single().Key);
                // Each opening is a fresh dialog with the offer's three packs.
                dialog = Dialogs.GetDialogByName<MultiOfferEventDialogNew>("ChristmasMultiOfferDialog");
                ChristmasMultiOfferPackView[] views = Part<Transform>(dialog, "_packsRoot").GetComponentsInChildren<ChristmasMultiOfferPackView>();
                Assert.Equal(3, views.Length);
                return views;
            }

            // The progress bar's lights, one a step, from the dialog's prefab data.
            GameObject[] Lights() => Enumerable.Range(0, 3).Select(i => dialog.transform.Find("_progressBar/Light" + i).gameObject).ToArray();

            ChristmasMultiOfferPackView[] packs = Open();
            AssertTimer(offer, Part<TMP_Text>(dialog, "_timer/_text"));
            Assert.Equal(new[] { "$0.99", "$2.99", "$4.99" }, packs.Select(x => Part<TMP_Text>(x, "_priceTextSetter/_text").text));
            // Only the second and third packs carry the modifier, and the second shows 60.
            Assert.Equal(new[] { false, true, true }, packs.Select(x => x.transform.Find("_modificatorGO").gameObject.activeSelf));
            Assert.Equal("60", Part<TMP_Text>(packs[1], "_modificatorText").text);
            Assert.Equal(coins.ToString(), Part<TMP_Text>(dialog, "_coinsCountTextElement").text);
            Assert.True(dialog.transform.Find("_skinReward").gameObject.activeSelf);
            Assert.DoesNotContain(Lights(), x => x.activeSelf);
            // A pet reward shows on the view that got its icon.
            offer.GetPart<CustomizationExtraRewardPart>().CurrentSkin.shopElementType = ShopElementType.Pet;
            dialog.Close();
            // Closing and reopening builds the dialog again, so it reads the changed reward type.
            packs = Open();
            Assert.True(dialog.transform.Find("_buildingReward").gameObject.activeSelf);
            Assert.NotNull(Part<UnityEngine.UI.Image>(dialog, "_buildingReward/_icon").sprite);

            // The store does not pay: nothing is bought.
            packs[0].OnBuyButtonClick();
            // With the store not paying, the purchase count stays 0.
            Assert.Equal(0, offer.GetTotalPacksPurchased());

            Billing.Paid = true;
            packs[1].OnBuyButtonClick();
            // Bought before the first pack, the second pack counts for nothing.
            Assert.Equal(0, offer.GetTotalPacksPurchased());
            // A pack but the last: its rewards, then the reward dialog at once.
            packs[0].OnBuyButtonClick();
            // The first pack adds 500 coins to the counter right away.
            Assert.Equal((coins + 500).ToString(), Part<TMP_Text>(dialog, "_coinsCountTextElement").text);
            Assert.True(IsOpen("MultiOfferRewardDialog") && !dialog.IsOpened);
            Open()[1].OnBuyButtonClick();
            // The second pack, bought in a fresh dialog, turns on the Christmas points modifier.
            Assert.True(Christmas(game).CurrentModificator.IsModificatorActive());

            // The last pack: the progress fills and the animation plays; the reward dialog follows it.
            Dialogs.CloseAllOpenedDialogs(null);
            EngineLoop.Frames(2);
            packs = Open();
            // Clears any stop trigger left from earlier openings, so a stop seen later comes from
            // this purchase.
            Part<Animator>(dialog, "_animator").ResetTrigger("stop");
            packs[2].OnBuyButtonClick();
            Assert.All(Lights(), x => Assert.True(x.activeSelf));
            Assert.True(Part<Animator>(dialog, "_animator").GetBool("Final"));
            // Right after the last purchase the lights are all on and Final is set, while the
            // dialog stays open, the reward dialog waits and stop is not yet set.
            Assert.True(dialog.IsOpened && !IsOpen("MultiOfferRewardDialog") && !Part<Animator>(dialog, "_animator").GetBool("stop"));
            EngineLoop.Frames(61);
            // After 61 more frames the reward dialog has replaced this one and stop is set.
            Assert.True(IsOpen("MultiOfferRewardDialog") && !dialog.IsOpened);
            Assert.True(Part<Animator>(dialog, "_animator").GetBool("stop"));
            // 5000 above the starting balance after all three packs, including the first pack's
            // 500.
            Assert.Equal(coins + 5000, StorageController.Instance.Progress.Coins);
            Assert.False(game.MagicBox.GetShopElementById("SantaSkin").Locked);
            // With every pack bought, the offer is no longer available.
            Assert.False(offer.IsAvailable());
        }
        finally
        {
            // Both switches are reset, so later facts see a store that does not pay and the real
            // clock.
            Billing.Paid = false;
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void HeartsRewardAnimationCountsDownAsHeartsFlyToTheCounter()
    {
        TestGame.Start(); // the hearts fly to the game screen's hearts counter
        var hearts = UnityEngine.Object.Instantiate(Resources.Load<HeartsViewRewardAnimation>("HeartsViewRewardAnimation"));
        TMP_Text counter = Part<TMP_Text>(hearts, "_counter/_text");
        // Init sets the starting count shown on the counter.
        hearts.Init(3);
        Assert.Equal("3", counter.text);

        bool done = false;
        IPromise flight = hearts.PlayAnimation();
        flight.Then(() => done = true);
        // Starting the flight takes the first heart off at once, so 3 becomes 2.
        Assert.Equal("2", counter.text);
        RewardAnimController controller = RewardAnimController.Instance;
        // The flight ends at the game screen's hearts label.
        Assert.Same(UIMainController.Instance.MainUIDialog.heartsText.transform, controller.HeartsEndRect);
        // Until reports whether the condition held within 60 frames; by then all three hearts have
        // landed, the counter reads 0 and no flying object is left.
        Assert.True(EngineLoop.Until(() => done, 60));
        Assert.Equal("0", counter.text);
        Assert.Equal(0, controller.transform.childCount);

        // Killed: the hearts go and the promise stays pending.
        flight = hearts.PlayAnimation();
        EngineLoop.Frames(4);
        hearts.KillAnimation();
        EngineLoop.Frames(30);
        // Killed after 4 frames, the promise is neither resolved nor rejected, and the flying
        // hearts are removed.
        Assert.Equal(PromiseState.Pending, flight.CurState);
        Assert.Equal(0, controller.transform.childCount);
    }

    [Fact]
    public void DiscountPurchaseViewShowsThePercentReadFromOfferData()
    {
        TestGame.Clear();
        // The _t value picks the concrete type built behind IPercentDiscount; its percent of 30 is
        // expected back as PercentDiscount.
        var discount = Json.Deserialize<IPercentDiscount>("{\"_t\":\"percentDiscount\",\"percent\":30}");
        var view = UnityEngine.Object.Instantiate(Resources.Load<ViewDiscountPurchase>("ViewDiscountPurchase"));
        view.SetAdditionalPriceText(discount.PercentDiscount.ToString());
        // The label holds exactly the text passed in.
        Assert.Equal("30", Part<TMP_Text>(view, "_PercentDiscountTextSetter/_text").text);
    }
}
