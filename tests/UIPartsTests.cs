/*
 * Tests UI components one at a time. Each is instantiated from a Resources prefab, given
 * serialized fields through reflection with Set, and driven by direct calls or by EngineLoop
 * frames for tweens and animations. Rect builds bare RectTransforms at a chosen x and width, and
 * the slider handle, scroll snap and calendar tests use these as layout. The inbox row, ad and
 * booster tests boot the full game with TestGame instead, because those components reach
 * MessagesManager, StorageController, the dialog manager and the hearts held by GameController.
 * Dialog state is read back through the IDialogManager found by ManagerLocator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Assets.Scripts.Core;
using Assets.Scripts.Server;
using CharacterSystem;
using Metagame;
using Products;
using SpecialEvents.Advertising;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class UIPartsTests
{
    /// <summary>A serialized field as the prefab would hold it.</summary>
    private static T Set<T>(T target, string field, object value)
    {
        // Walks from the runtime type up through each base type, because GetField with these flags
        // does not return a private field declared on a base class. The first match is written and
        // the target is returned, so calls can be nested as Set(Set(prefab, ...), ...). If no type
        // in the chain has the field, MissingFieldException is thrown.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null)
            {
                f.SetValue(target, value);
                return target;
            }
        }
        throw new MissingFieldException(field);
    }

    /// <summary>A blank UI prefab of the class: its root is a RectTransform, as UI objects are.</summary>
    private static T Prefab<T>(string name) where T : Component
    {
        // Adds a RectTransform to the loaded prefab's own object, so instances made from it have
        // one at the root.
        T prefab = Resources.Load<T>(name);
        prefab.gameObject.AddComponent<RectTransform>();
        return prefab;
    }

    /// <summary>
    /// A rectangle 100 high at (x, 0) with the given width, 100 by default.
    /// </summary>
    private static RectTransform Rect(string name, float x, float width = 100f)
    {
        var rect = new GameObject(name).AddComponent<RectTransform>();
        rect.anchoredPosition = new Vector2(x, 0f);
        rect.sizeDelta = new Vector2(width, 100f);
        return rect;
    }

    [Fact]
    public void PointSliderMapsPointsAndTweensAndTheHandleSitsAtTheEnds()
    {
        EngineLoop.Clear();
        var slider = Object.Instantiate(Resources.Load<UIPointSlider>("PointSlider"));
        // Points 10, 20 and 30 map to values 0.2, 0.6 and 2. After one frame the slider's maximum
        // is the last value, 2.
        Set(slider, "_points", new List<PointSliderData> { new PointSliderData { Point = 10, Value = 0.2f }, new PointSliderData { Point = 20, Value = 0.6f }, new PointSliderData { Point = 30, Value = 2f } });
        EngineLoop.Frame();
        Assert.Equal(2f, slider.Slider.maxValue);

        // The bar is set at once to the value for 15, halfway between points 10 and 20: 0.2 + 0.5
        // × (0.6 − 0.2) = 0.4. It then tweens to the value for 25, halfway between 20 and 30: 0.6
        // + 0.5 × (2 − 0.6) = 1.3, reached within 20 frames.
        slider.UpdateSlider(15, 25, 0.5f);
        Assert.Equal(0.4f, slider.Slider.value, 4);
        EngineLoop.Frames(20);
        Assert.Equal(1.3f, slider.Slider.value, 4);
        // At or below the first point gives 0, above the last a full bar.
        slider.UpdateSlider(5, 31, 0.1f);
        Assert.Equal(0f, slider.Slider.value);
        EngineLoop.Frames(5);
        Assert.Equal(2f, slider.Slider.value);

        // The handle's start, default and end x are −5, 1 and 5. On instantiation the handle goes
        // to the start, value 0.5 puts it at the default, and value 1 puts it at the end.
        var prefab = Resources.Load<UISliderHandlePositionFix>("HandleFix");
        prefab.Slider.handleRect = Rect("handle", 7f);
        Set(Set(Set(prefab, "_startPosition", -5f), "_defaultPosition", 1f), "_endPosition", 5f);
        var fix = Object.Instantiate(prefab);
        RectTransform handle = fix.Slider.handleRect;
        Assert.Equal(-5f, handle.anchoredPosition.x);
        fix.Slider.value = 0.5f;
        Assert.Equal(1f, handle.anchoredPosition.x);
        fix.Slider.value = 1f;
        Assert.Equal(5f, handle.anchoredPosition.x);
        // After the component is destroyed and a frame passes, value changes no longer move the
        // handle, which stays at 5.
        Object.Destroy(fix);
        EngineLoop.Frame();
        fix.Slider.value = 0f;
        Assert.Equal(5f, handle.anchoredPosition.x);

        var mark = Object.Instantiate(Resources.Load<InvertedToggleCheckmark>("Mark"));
        var toggle = new GameObject("toggle").AddComponent<Toggle>();
        // The checkmark listens to the toggle's change event and shows the inverse of isOn: on
        // hides it, off shows it.
        toggle.onValueChanged.AddListener(mark.Invert);
        toggle.isOn = true;
        Assert.False(mark.gameObject.activeSelf);
        toggle.isOn = false;
        Assert.True(mark.gameObject.activeSelf);
    }

    [Fact]
    public void ScrollSnapMovesTheContentToTheActiveChildAndResets()
    {
        EngineLoop.Clear();
        var snap = Object.Instantiate(Resources.Load<UISimpleScrollSnap>("Snap"));
        ScrollRect scroll = snap.GetComponentInChildren<ScrollRect>();
        // The viewport is 300 wide and the content 900. Five pages go into the content at x −300,
        // −200, −100, 100 and 300, and the one at −200 is then switched off.
        scroll.viewport = Rect("viewport", 0f, 300f);
        scroll.content = Rect("content", 0f, 900f);
        var children = new List<RectTransform>();
        foreach (float x in new[] { -300f, -200f, -100f, 100f, 300f })
        {
            RectTransform child = Rect("page", x);
            child.SetParent(scroll.content, false);
            children.Add(child);
        }
        children[1].gameObject.SetActive(false);

        // Active pages are 200 apart; the third active one (x 100) is 2 steps from the first.
        snap.SnapTo(children[3]);
        EngineLoop.Frames(40);
        Assert.Equal(4, snap.Childs.Count);
        // After the snap the content sits at minus the target page's x, −100, and only the four
        // active pages count as children.
        Assert.Equal(new Vector2(-100f, 0f), scroll.content.anchoredPosition);

        // ResetScroll returns to the leftmost position, where horizontalNormalizedPosition is 0.
        // An x of 300 is half of the 600 by which the 900-wide content exceeds the 300-wide
        // viewport.
        snap.ResetScroll();
        EngineLoop.Frame();
        Assert.Equal(300f, scroll.content.anchoredPosition.x);
        Assert.Equal(0f, scroll.horizontalNormalizedPosition);
    }

    [Fact]
    public void BubbleControllerShowsOneBubbleACharacterAndPoolsThem()
    {
        EngineLoop.Clear();
        var prefab = Prefab<UIDialogueBubbleController>("Bubbles");
        // The pool starts with one bubble and cannot add more until _isAllowedToGrow is set.
        Set(Set(prefab, "_startSize", 1), "_bubblePrefab", Resources.Load<UIDialogueBubble>("Bubble").gameObject);
        var bubbles = Object.Instantiate(prefab);
        var alice = new GameObject("Alice").AddComponent<BaseCharacter>();
        var bob = new GameObject("Bob").AddComponent<BaseCharacter>();

        // A second Show for the same character, with 0 instead of 1, leaves the first text in
        // place. Left placement mirrors the bubble's element with an x scale of −1.
        bubbles.Show(alice, "Hi", 1, BubblePlacement.Left);
        bubbles.Show(alice, "Lower", 0, BubblePlacement.Left);
        UIDialogueBubble bubble = bubbles.GetComponentInChildren<UIDialogueBubble>();
        Assert.Equal("Hi", bubble.textElement.text);
        Assert.Same(alice, bubble.AttachedCharacter);
        Assert.Equal(-1f, bubble.elementRectTransform.localScale.x);
        // A full pool that may not grow has no bubble for a second character: none is shown.
        bubbles.Show(bob, "Hey", 1, BubblePlacement.Right);
        Assert.Same(alice, Assert.Single(bubbles.GetComponentsInChildren<UIDialogueBubble>()).AttachedCharacter);

        // Once growth is allowed, the same call adds a second bubble for Bob, last in child order.
        Set(bubbles, "_isAllowedToGrow", true);
        bubbles.Show(bob, "Hey", 1, BubblePlacement.Right);
        UIDialogueBubble[] all = bubbles.GetComponentsInChildren<UIDialogueBubble>();
        Assert.Equal(2, all.Length);
        Assert.Same(bob, all[1].AttachedCharacter);

        // An animated hide lets the character go at once and turns the bubble off later.
        bubbles.HideBubble(alice);
        Assert.Null(bubble.AttachedCharacter);
        Assert.True(bubble.gameObject.activeSelf);
        EngineLoop.Frames(15);
        Assert.False(bubble.gameObject.activeSelf);

        // ToggleBubblesElementTransform hides only the inner element, and HideAllBubbles then
        // turns the bubble objects themselves off.
        bubbles.ToggleBubblesElementTransform(false);
        Assert.False(all[1].elementRectTransform.gameObject.activeSelf);
        bubbles.HideAllBubbles();
        Assert.False(all[1].gameObject.activeSelf);
    }

    [Fact]
    public void CalendarTooltipShowsAtTheCellWithThePartText()
    {
        EngineLoop.Clear();
        // The tooltip sits 50 above the cell: a cell at (100, 20) plus the offset (0, 50) gives
        // (100, 70).
        var tooltip = Object.Instantiate(Set(Prefab<UICalendarTooltip>("Tooltip"), "_tooltipOffset", new Vector2(0f, 50f)));
        tooltip.Hide();
        var cell = Rect("cell", 100f).gameObject.AddComponent<CalendarCell>();
        cell.transform.position = new Vector3(100f, 20f, 0f);
        cell.CalendarPart = new CalendarPart { DescriptionLocalizationKey = "Calendar.Gift", DescriptionLocalizationSheet = "Common" };

        tooltip.Show(cell);
        Assert.True(tooltip.gameObject.activeSelf);
        Assert.Equal(new Vector3(100f, 70f, 0f), tooltip.RectTransform.localPosition);
        TMP_Text text = tooltip.GetComponentInChildren<TMP_Text>();
        // The shown text is expected to be the description key itself.
        Assert.Equal("Calendar.Gift", text.text);

        // Showing for a cell with no part keeps the previous text rather than clearing it.
        cell.CalendarPart = null;
        tooltip.Show(cell);
        Assert.Equal("Calendar.Gift", text.text);
        tooltip.Hide();
        Assert.False(tooltip.gameObject.activeSelf);
        // A cell without a RectTransform shows nothing.
        tooltip.Show(new GameObject("plain").AddComponent<CalendarCell>());
        Assert.False(tooltip.gameObject.activeSelf);
    }

    /// <summary>
    /// Creates a ScriptableObject of type T and fills its fields from the JSON, so product sources
    /// can be built without assets.
    /// </summary>
    private static T Source<T>(string json) where T : ScriptableObject
    {
        var source = ScriptableObject.CreateInstance<T>();
        JsonUtility.FromJsonOverwrite(json, source);
        return source;
    }

    /// <summary>The running game, a heart short.</summary>
    private static GameController StartWithRewardArt()
    {
        // One heart is taken after the boot so a lives gift has room to add one: 4 becomes 5.
        GameController game = TestGame.Start();
        game.RemoveOneHeart();
        return game;
    }

    private static Product Spin()
    {
        // A one-count product from a roulette source whose id is Daily, the id the spin count is
        // later read with.
        return new Product(Source<RoulettSource>("{'RoulettId':'Daily','m_Prefab':{'bundleName':'rewards','assetName':'Reward'}}"), 1);
    }

    private static bool Opened(string dialog)
    {
        // Looks the dialog up by name and reads whether it is open.
        return ManagerLocator.Get<IDialogManager>().GetDialog<BaseDialog>(dialog).IsOpened;
    }

    [Fact]
    public void GiftRowsFillFromTheProductAndUseItOnClick()
    {
        GameController game = StartWithRewardArt();
        Product lives = new Product(Resources.Load<LivesSource>("Products/Lives"), 1);
        var message = new InboxMessage { Product = lives };
        MessagesManager.Instance.Messages.Add(message);
        var row = Object.Instantiate(Resources.Load<UIGiftRequestItem>("GiftRow"));
        row.Origin = message;
        Assert.Equal("LivesInbox.Accept", row.giftAmount.text);
        Assert.Equal("LivesInbox.ItemAcceptLabel", row.OperationTextElement.text);
        // Adding the message to MessagesManager raises its notification count to 1, and using the
        // gift brings it back to 0.
        Assert.Equal(1, game.UINotifications.GetCount(MessagesManager.NotificationKey));

        // The row goes at once; the hearts come after the reward animation.
        row.OnButtonClick();
        Assert.False(row.gameObject.activeSelf);
        Assert.Empty(MessagesManager.Instance.Messages);
        Assert.Equal(0, game.UINotifications.GetCount(MessagesManager.NotificationKey));
        // Hearts stay at 4 until the reward animation's frames have passed.
        Assert.Equal(4, game.GetHearts());
        EngineLoop.Frames(40);
        Assert.Equal(5, game.GetHearts());

        // At the cap the gift is kept and the full-lives dialog says why.
        row = Object.Instantiate(Resources.Load<UIGiftRequestItem>("GiftRow"));
        row.Origin = new InboxMessage { Product = lives };
        row.OnButtonClick();
        // Hearts are full after the first gift, so this one is refused: the row stays and
        // LivesFullDialog opens.
        Assert.True(row.gameObject.activeSelf);
        Assert.True(Opened("LivesFullDialog"));

        // A roulette gift labels its amount with the spin key and opens RouletteRewardDialog after
        // the reward animation.
        row.Origin = new InboxMessage { Product = Spin() };
        Assert.Equal("OneReelShow.Spin", row.giftAmount.text);
        row.OnButtonClick();
        EngineLoop.Frames(40);
        Assert.True(Opened("RouletteRewardDialog"));

        // A wardrobe lot is unlocked and shown in the wardrobe at once.
        row = Object.Instantiate(Resources.Load<UIGiftRequestItem>("GiftRow"));
        row.Origin = new InboxMessage { Product = new Product(Source<ShopItemSource>("{'shopItemId':'BenchWhite','m_Prefab':{'bundleName':'rewards','assetName':'Reward'},'icon':{'bundleName':'rewards','assetName':'Bench'}}"), 1) };
        // A shop item shows no amount text.
        Assert.Equal(string.Empty, row.giftAmount.text);
        row.OnButtonClick();
        Assert.False(game.MagicBox.GetShopElementById("BenchWhite").Locked);
        // The wardrobe opens on the category of the unlocked item, Benches.
        Assert.Equal("Benches", ManagerLocator.Get<IDialogManager>().GetDialog<WardrobeDialog>("WardrobeDialog").Category);

        row = Object.Instantiate(Resources.Load<UIGiftRequestItem>("GiftRow"));
        // A message with no product hides the row as soon as it is assigned.
        row.Origin = new InboxMessage();
        Assert.False(row.gameObject.activeSelf);
    }

    [Fact]
    public void ServerRequestRowsLabelTheSenderAndKeepTheRowWhenTheServerFails()
    {
        GameController game = StartWithRewardArt();
        var row = Object.Instantiate(Resources.Load<UIServerRequestItem>("RequestRow"));
        // A request with a user but no product shows the gift box and hides the amount.
        row.Origin = new ServerRequestInfo { user = 1 };
        Assert.Equal("InboxDialog.RewardDorbeRo", row.OperationTextElement.text);
        Assert.True(row.giftBox.activeSelf);
        Assert.False(row.giftAmount.gameObject.activeSelf);
        // A request flagged isRequest takes the send label instead.
        row.Origin = new ServerRequestInfo { isRequest = true };
        Assert.Equal("LivesInbox.ItemSendLabel", row.OperationTextElement.text);

        var gift = new ServerRequestInfo { user = 7, Product = new Product(Resources.Load<LivesSource>("Products/Lives"), 1) };
        row = Object.Instantiate(Resources.Load<UIServerRequestItem>("RequestRow"));
        row.Origin = gift;
        Assert.Equal("InboxDialog.PlayerSentLife", row.OperationTextElement.text);
        Assert.Equal("LivesInbox.Accept", row.giftAmount.text);
        Assert.False(row.giftBox.activeSelf);

        // Offline the accept fails: the row stays, usable again.
        row.OnButtonClick();
        Assert.True(row.gameObject.activeSelf);
        // After the failure the row is interactable again at full alpha, with the wait icon off.
        Assert.True(row.canvasGroup.interactable);
        Assert.Equal(1f, row.canvasGroup.alpha);
        Assert.False(row.waitIcon.activeSelf);

        // The server's yes: a roulette gift adds its spin and opens the wheel; the row goes.
        row.Origin = new ServerRequestInfo { user = 7, Product = Spin() };
        // OnResponce is private, so reflection calls it with true as the server's answer.
        typeof(UIServerRequestItem).GetMethod("OnResponce", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(row, new object[] { true });
        Assert.Equal(1, StorageController.Instance.SavesData.Roulette.GetFreeSpinsCount("Daily"));
        Assert.True(Opened("RouletteRewardDialog"));
        Assert.False(row.gameObject.activeSelf);

        // Another kind of origin only hides the row.
        row = Object.Instantiate(Resources.Load<UIServerRequestItem>("RequestRow"));
        row.Origin = new ServerLetterInfo();
        Assert.False(row.gameObject.activeSelf);
    }

    [Fact]
    public void LetterRowsFormatTheTextAndGoWhateverTheServerSays()
    {
        TestGame.Start();
        var row = Object.Instantiate(Resources.Load<UIServerLetterItem>("LetterRow"));
        // A letter flagged isLetter drops its leading # and formats its args into the text:
        // "#Hello {0}" with "Ann" gives "Hello Ann".
        var letter = new ServerLetterInfo { name = "Team", info = { text = "#Hello {0}", isLetter = true, args = new object[] { "Ann" } } };
        MessagesManager.Instance.Messages.Add(letter);
        row.Origin = letter;
        Assert.Equal("Team", row.NameTextElement.text);
        Assert.Equal("Hello Ann", row.OperationTextElement.text);
        // A text of the form sheet&key shows the key part: "Common&Letters.Gift" gives
        // "Letters.Gift".
        row.Origin = new ServerLetterInfo { info = { text = "Common&Letters.Gift" } };
        Assert.Equal("Letters.Gift", row.OperationTextElement.text);

        row.Origin = letter;
        // Clicking removes the letter from MessagesManager and hides the row at once, without
        // waiting for a server answer.
        row.OnButtonClick();
        Assert.False(row.gameObject.activeSelf);
        Assert.Empty(MessagesManager.Instance.Messages);

        row = Object.Instantiate(Resources.Load<UIServerLetterItem>("LetterRow"));
        // A request origin is not a letter, so the row hides.
        row.Origin = new ServerRequestInfo();
        Assert.False(row.gameObject.activeSelf);
    }

    [Fact]
    public void AdButtonShowsWhileVideosRewardAndCountsDownWhileCapped()
    {
        GameController game = TestGame.Start();
        try
        {
            var view = Object.Instantiate(Resources.Load<GameUIAdvertisingView>("AdView"));
            // The view is given the GameUI placement, and its label key is set before UpdateState
            // reads it.
            Set(view, "_eventContext", new AdvertisingPlacementDataResource { placement = Placement.GameUI });
            view._textViewKey = "Ads.Watch";
            view.UpdateState();
            Assert.True(view.gameObject.activeSelf);
            Assert.Equal("Ads.Watch", view._textView.text);
            view.ShowDetailsWindow();
            Assert.True(Opened("AdvertisingDialog"));

            // Online, the dialog's button shows a video, watched to its end: a view counted, a heart, the dialog closed;
            // until the cap of 3 an hour.
            Server.Instance.IsConnected = true;
            for (int i = 0; i < 3; i++)
            {
                game.RemoveOneHeart();
                view.ShowDetailsWindow();
                // The watch button is found by its path inside the dialog and clicked, as a player
                // would click it.
                ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>("AdvertisingDialog").transform.Find("adsController/_watchButton").GetComponent<Button>().onClick.Invoke();
                Assert.Equal(5, game.GetHearts());
                // The GameUI placement's views go up by one each round: 1, 2, 3.
                Assert.Equal(i + 1, StorageController.Instance.SavesData.AdsHistoryBlock.GetDayViews((int)Placement.GameUI, 60));
                Assert.False(Opened("AdvertisingDialog"));
            }
            // After the videos the time scale is back at 1, and at the cap the details window no
            // longer opens.
            Assert.Equal(1f, Time.timeScale);
            view.ShowDetailsWindow();
            Assert.False(Opened("AdvertisingDialog"));
            // The clock is set against the window's start at the beginning of a real second, so the frames after it
            // read the same second whatever the real time.
            int start = StorageController.Instance.SavesData.AdsHistoryBlock.GetItems().First().DayStartTime;
            // Waits until the real time is within the first 100 ms of a second, then sets Shift so
            // the game clock reads start + offset. An offset of 3600 − 125 leaves 125 seconds,
            // shown as 02:05.
            Action<int> at = offset =>
            {
                while (DateTimeOffset.UtcNow.Millisecond > 100) Thread.Sleep(5);
                DateTimeUtils.Shift = start + offset - (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            };
            at(0);
            view.UpdateState();
            // At the window's start the countdown shows the full hour as 1:00:00.
            Assert.Equal("1:00:00", view._textView.text);
            at(3600 - 125);
            EngineLoop.Frames(31);
            Assert.Equal("02:05", view._textView.text);
            // One second past the hour the cap has lapsed, and after the frames the view shows the
            // watch text again.
            at(3601);
            EngineLoop.Frames(31);
            Assert.Equal("Ads.Watch", view._textView.text);

            // Hide without an animation name turns the product view off, and Show turns it on and
            // raises OnShowEvent.
            var product = Object.Instantiate(Resources.Load<AdvertisingViewProduct>("AdProduct"));
            int shown = 0;
            product.OnShowEvent = new UnityEvent();
            product.OnShowEvent.AddListener(() => shown++);
            product.Hide();
            Assert.False(product.gameObject.activeSelf);
            product.Show();
            Assert.True(product.gameObject.activeSelf);
            // With a hide animation the animation hides the view, not Hide.
            Set(product, "_hideAnimationName", "Hide").Hide();
            Assert.True(product.gameObject.activeSelf);
            Assert.NotNull(product.GetComponentInChildren<Animation>()["Hide"]);
            // Only the one Show call raised the event, so the count is 1.
            Assert.Equal(1, shown);
        }
        finally
        {
            Server.Instance.IsConnected = false;
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void BoosterButtonsShowLockCountOrPlusAndTogglePanels()
    {
        GameController game = TestGame.Start();
        var panel = new GameObject("panel").AddComponent<UITweenMoveAnimation>();
        // The button is created as a child of the tween panel and picks that panel up as its
        // Tween.
        var button = Object.Instantiate(Resources.Load<BoosterButton>("BoosterButton"), panel.transform);
        Assert.Same(panel, button.Tween);

        // A count of 3 is written into the counter's text, and the plus icon is hidden.
        button.SetState(3, false);
        Assert.Equal("3", button.counterIcon.GetComponentInChildren<TMP_Text>().text);
        Assert.False(button.plusIcon.activeSelf);
        // Locked, with none of the booster: half alpha and the plus icon.
        button.EnableObject(false, (BoosterType)1);
        Assert.Equal(0.5f, button.buttonRef.GetComponent<Image>().color.a);
        Assert.True(button.locked.activeSelf);
        Assert.False(button.unlocked.activeSelf);
        Assert.True(button.plusIcon.activeSelf);
        Assert.False(button.counterIcon.activeSelf);
        // From the plus icon back to a count.
        button.SetState(2, false);
        Assert.Equal("2", button.counterIcon.GetComponentInChildren<TMP_Text>().text);
        Assert.False(button.plusIcon.activeSelf);
        // Interactable passes straight through to the underlying button.
        button.Interactable = false;
        Assert.False(button.buttonRef.interactable);

        var boosters = Object.Instantiate(Resources.Load<BoostersButton>("BoostersButton"));
        HUDController hud = Match3Engine.LevelLoadController.Instance.HUDGetter;
        // Each click toggles the HUD's booster buttons, and cancel shows the booster panel.
        boosters.OnButtonClickAction();
        Assert.True(hud.IsBoosterButtonsShown);
        boosters.OnButtonClickAction();
        Assert.False(hud.IsBoosterButtonsShown);
        boosters.OnButtonClickCancel();
        Assert.True(hud.IsBoosterPanelShown);
    }
}
