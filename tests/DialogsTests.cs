/*
 * Drives the game's dialogs through the dialog manager taken from ManagerLocator: each test starts
 * the game, opens dialogs by name with parameters, presses buttons by invoking onClick, and checks
 * texts, opened flags and which objects are active. Open asserts that a dialog came up active;
 * AssertClosed steps two frames before checking. The game runs offline unless a test sets
 * Server.Instance.IsConnected, which is put back in a finally, as are changed settings, so later
 * steps and tests see the defaults.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Server;
using Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogsTests
{
    /// <summary>
    /// Records the type of every UI event it receives, to see what another dialog sends to the open
    /// windows.
    /// </summary>
    public class ProbeDialog : BaseDialog
    {
        public List<UIEventType> events = new List<UIEventType>();

        public override void ReceiveUIEvents(UIEventsArgs args)
        {
            events.Add(args.eventType);
        }
    }

    private static IDialogManager Dialogs
    {
        get { return ManagerLocator.Get<IDialogManager>(); }
    }

    /// <summary>
    /// Looks up a direct child by name; a missing child ends in a NullReferenceException rather
    /// than an assertion failure.
    /// </summary>
    private static T Part<T>(Component dialog, string name) where T : Component
    {
        return dialog.transform.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Fetches the instance by name after opening, so a dialog reopened while open comes back as
    /// the same object.
    /// </summary>
    private static T Open<T>(string name, params object[] param) where T : BaseDialog
    {
        Dialogs.Open<T>(name, null, param);
        T dialog = Dialogs.GetDialogByName<T>(name);
        Assert.True(dialog.IsOpened && dialog.gameObject.activeInHierarchy);
        return dialog;
    }

    private static void AssertClosed(BaseDialog dialog)
    {
        // Two frames let the close finish; both the flag and the object's own active state must be
        // off.
        EngineLoop.Frames(2);
        Assert.False(dialog.IsOpened || dialog.gameObject.activeSelf);
    }

    [Fact]
    public void DialogsOpenByNameShowWhatTheyAreGivenAndClose()
    {
        TestGame.Start();
        Assert.False(Dialogs.HasOpenedDialogs());
        foreach (BaseDialog dialog in new BaseDialog[] { Open<IslandStartDialog>("IslandStartDialog"), Open<IslandNoConnectionDialog>("IslandNoConnectionDialog") })
        {
            Assert.True(Dialogs.HasOpenedDialogs());
            dialog.Close();
            AssertClosed(dialog);
        }

        var unavailable = Open<LocationUnavailableInfoDialog>("LocationUnavailableInfoDialog", "Opens at level 20");
        // The text parameter is what its text element shows.
        Assert.Equal("Opens at level 20", unavailable.textElement.text);
        unavailable.Close();
        AssertClosed(unavailable);

        // AdvertisingDialog tells the open windows that ads were updated once it closes.
        var probe = Open<ProbeDialog>("Probe");
        var ads = Open<AdvertisingDialog>("AdvertisingDialog");
        ads.Close();
        // Exactly one AdsUpdated reached the probe, already on Close and before any frame is
        // stepped.
        Assert.Equal(new[] { UIEventType.AdsUpdated }, probe.events);
        AssertClosed(ads);
        probe.Close();

        // No ad can be shown offline: WatchAdsDialog closes at once and the no-connection dialog opens.
        Dialogs.Open<WatchAdsDialog>("WatchAdsDialog");
        // Checked with no frame stepped: the offer closes within the Open call.
        Assert.False(Dialogs.GetDialogByName<WatchAdsDialog>("WatchAdsDialog").IsOpened);
        var noInternet = Dialogs.GetDialogByName<BaseDialog>("NoInternetDialog");
        Assert.True(noInternet.IsOpened);
        // Online the game's placement has a video ready: the offer stays open.
        Server.Instance.IsConnected = true;
        try
        {
            Open<WatchAdsDialog>("WatchAdsDialog");
        }
        finally
        {
            // Reset in finally so that a failing Open cannot leave later steps and tests online.
            Server.Instance.IsConnected = false;
        }

        var start = Open<IslandStartDialog>("IslandStartDialog");
        // Closes every opened dialog except the one passed in.
        Dialogs.CloseAllOpenedDialogs(start);
        AssertClosed(noInternet);
        Assert.True(start.IsOpened);
    }

    [Fact]
    public void CollectionItemInfoShowsTheReasonAndLeadsToTheWardrobeOrTheJournal()
    {
        TestGame.Start();
        // Parameters: the lock reason, the item's category and its element id.
        var info = Open<CollectionItemInfoDialog>("CollectionItemInfoDialog", LockedReason.IncompleteQuests, "hats", "hat_3");
        Assert.Equal("Quests first", Part<TMP_Text>(info, "_titleText").text);
        Assert.Equal("Complete your quests to unlock this item.", Part<TMP_Text>(info, "_infoTextTop").text);
        Assert.True(info.transform.Find("_journalIcon").gameObject.activeSelf);
        Assert.False(info.transform.Find("_imagesContainer").gameObject.activeSelf);

        // Cancel: the wardrobe at the item's category and element.
        Part<Button>(info, "_cancelButton").onClick.Invoke();
        var wardrobe = Dialogs.GetDialogByName<WardrobeDialog>("WardrobeDialog");
        Assert.True(wardrobe.IsOpened);
        // The wardrobe opens at exactly the category and element the info dialog was given.
        Assert.Equal(("hats", "hat_3"), (wardrobe.Category, wardrobe.ElementId));
        Assert.False(info.IsOpened);

        // OK: the wardrobe closes and the journal opens.
        info = Open<CollectionItemInfoDialog>("CollectionItemInfoDialog", LockedReason.IncompleteQuests, "hats", "hat_3");
        Part<Button>(info, "_okButton").onClick.Invoke();
        // OK closes both the wardrobe and the info dialog.
        Assert.False(wardrobe.IsOpened || info.IsOpened);
        Assert.True(Dialogs.GetDialogByName<JournalDialog>("JournalDialog").IsOpened);

        // The chest: OK leads to the wardrobe, no cancel button; a click runs one handler.
        info = Open<CollectionItemInfoDialog>("CollectionItemInfoDialog", LockedReason.ChestCondition, "shoes", "boot_1");
        Assert.Equal("This item comes from a chest.", Part<TMP_Text>(info, "_infoTextTop").text);
        Assert.Equal("Open chests in the wardrobe to get it.", Part<TMP_Text>(info, "_infoTextBot").text);
        Assert.False(info.transform.Find("_journalIcon").gameObject.activeSelf);
        Assert.False(info.transform.Find("_cancelButton").gameObject.activeSelf);
        Part<Button>(info, "_okButton").onClick.Invoke();
        wardrobe = Dialogs.GetDialogByName<WardrobeDialog>("WardrobeDialog");
        Assert.Equal(("shoes", "boot_1"), (wardrobe.Category, wardrobe.ElementId));
        Assert.False(info.IsOpened);

        // Reopened while open, for a quest-locked item, the chest dialog shows its cancel button again.
        info = Open<CollectionItemInfoDialog>("CollectionItemInfoDialog", LockedReason.ChestCondition, "shoes", "boot_1");
        // Opening by name while open gives back the same instance, set up anew for the new reason.
        Assert.Same(info, Open<CollectionItemInfoDialog>("CollectionItemInfoDialog", LockedReason.IncompleteQuests, "hats", "hat_3"));
        Assert.True(info.transform.Find("_cancelButton").gameObject.activeSelf);
        info.Close();

        // Each opening is a fresh dialog: the cancel button is back; other reasons set no texts.
        info = Open<CollectionItemInfoDialog>("CollectionItemInfoDialog", LockedReason.IncompleteQuests, "hats", "hat_3");
        Assert.True(info.transform.Find("_cancelButton").gameObject.activeSelf);
        info.Close();
        info = Open<CollectionItemInfoDialog>("CollectionItemInfoDialog", LockedReason.DailyBonus, "hats", "hat_1");
        Assert.Equal("", Part<TMP_Text>(info, "_titleText").text);
    }

    [Fact]
    public void WardrobeIsClosedBringsTheHudBackUnlessTheJournalOpens()
    {
        TestGame.Start();
        UIGameWindow gameUI = UIMainController.Instance.MainUIDialog;
        gameUI.HideHUD();
        var closed = Open<WardrobeIsClosedInfoDialog>("WardrobeIsClosedInfoDialog");
        closed.OpenBank();
        // OpenBank closes the dialog and shows the HUD that was hidden before it opened.
        Assert.False(closed.IsOpened);
        Assert.True(gameUI.hud.activeSelf);

        Open<WardrobeIsClosedInfoDialog>("WardrobeIsClosedInfoDialog").OpenJournal();
        Assert.False(closed.IsOpened);
        Assert.True(Dialogs.GetDialogByName<JournalDialog>("JournalDialog").IsOpened);
        // OpenJournal leaves the HUD hidden.
        Assert.False(gameUI.hud.activeSelf);
    }

    [Fact]
    public void QueuedDialogsShowOneAfterAnotherAndWaitWhileTheQueueIsStopped()
    {
        TestGame.Start();
        // Nothing is open, so the first queued dialog shows at once; the second waits its turn.
        Dialogs.OpenInQueue<IslandStartDialog>("IslandStartDialog");
        Dialogs.OpenInQueue<LocationUnavailableInfoDialog>("LocationUnavailableInfoDialog", null, "Later");
        var first = Dialogs.GetDialogByName<IslandStartDialog>("IslandStartDialog");
        Assert.True(first.IsOpened);
        Assert.True(Dialogs.IsDialogueQueued("LocationUnavailableInfoDialog"));

        first.Close();
        // Two frames after the first closes, the next one in the queue is open with its parameter.
        EngineLoop.Frames(2);
        var second = Dialogs.GetDialogByName<LocationUnavailableInfoDialog>("LocationUnavailableInfoDialog");
        Assert.True(second.IsOpened);
        Assert.Equal("Later", second.textElement.text);

        Dialogs.StopShowQueue = true;
        try
        {
            Dialogs.OpenInQueue<IslandStartDialog>("IslandStartDialog");
            second.Close();
            EngineLoop.Frames(2);
            Assert.False(Dialogs.GetDialogByName<IslandStartDialog>("IslandStartDialog").IsOpened);
            Assert.True(Dialogs.IsDialogueQueued("IslandStartDialog"));
        }
        finally
        {
            Dialogs.StopShowQueue = false;
        }
        // No frame is stepped after the finally: clearing StopShowQueue alone shows the held
        // dialog.
        Assert.True(Dialogs.GetDialogByName<IslandStartDialog>("IslandStartDialog").IsOpened);
    }

    [Fact]
    public void LoadingDialogShowsEachModesProgressAndTextAndKeepsTheModeWithoutParameter()
    {
        TestGame.Start();
        // Each mode and the text it must show.
        var modes = new Dictionary<LoadingDialog.LoadingMode, string>
        {
            { LoadingDialog.LoadingMode.Default, "Loading..." },
            { LoadingDialog.LoadingMode.Resources, "Loading resources..." },
            { LoadingDialog.LoadingMode.Locations, "Loading the garden..." },
            { LoadingDialog.LoadingMode.ToMatch3, "Loading the level..." },
            { LoadingDialog.LoadingMode.SwitchScene, "Travelling..." }
        };
        LoadingDialog loading = null;
        foreach (var mode in modes)
        {
            loading = Open<LoadingDialog>("LoadingDialog", mode.Key);
            Assert.Equal(0f, loading.progressBar.value);
            Assert.Equal(mode.Value, loading.loadingTextElement.text);
            EngineLoop.Frame();
            // The bar starts at 0 on opening and is full after one frame.
            Assert.Equal(1f, loading.progressBar.value);
            loading.Close();
            AssertClosed(loading);
        }
        // Reopened in its mode, it fills its bar again.
        loading = Open<LoadingDialog>("LoadingDialog", LoadingDialog.LoadingMode.SwitchScene);
        EngineLoop.Frame();
        Assert.Equal(1f, loading.progressBar.value);
        // Resources: the bundles' progress; the others: the scene's.
        AssetBundlesLoader.Instance.LoadAssetBundle("extra", false, null);
        loading.ChangeLoadingMode(LoadingDialog.LoadingMode.Resources);
        Assert.Equal(AssetBundlesLoader.Instance.GetLoadingProgress(), loading.progressBar.value);
        Assert.True(loading.progressBar.value < 1f);
        // Starts a scene load: Locations reads its progress, 0 at once and 1 after a frame.
        GameManager.SceneModule.LoadGameScene("GardenScene", false);
        loading.ChangeLoadingMode(LoadingDialog.LoadingMode.Locations);
        Assert.Equal(0f, loading.progressBar.value);
        EngineLoop.Frame();
        Assert.Equal(1f, loading.progressBar.value);
        // Opened again while open, with no mode: the mode is kept.
        Open<LoadingDialog>("LoadingDialog");
        Assert.Equal(0f, loading.progressBar.value);
        Assert.Equal("Loading the garden...", loading.loadingTextElement.text);

        // FromMatch3 hides the logo and the bar and shows Fruitsback; switching back to
        // SwitchScene undoes this.
        loading.ChangeLoadingMode(LoadingDialog.LoadingMode.FromMatch3);
        Assert.False(loading.logoImage.activeSelf || loading.progressBar.gameObject.activeSelf);
        Assert.True(loading.Fruitsback.activeSelf);
        loading.ChangeLoadingMode(LoadingDialog.LoadingMode.SwitchScene);
        Assert.True(loading.logoImage.activeSelf && loading.progressBar.gameObject.activeSelf);
        Assert.False(loading.Fruitsback.activeSelf);
    }

    [Fact]
    public void LoadingDialogVersionLineShowsOnlyInDebugOrCheatModes()
    {
        TestGame.Start();
        GeneralSettings settings = ResourceManager.GetGeneralSettings();
        var loading = Open<LoadingDialog>("LoadingDialog", LoadingDialog.LoadingMode.Default);
        // With the test settings' DebugMode on, the line reads 1.0, the build number in brackets
        // and bv=1.
        Assert.Equal("1.0 (" + settings.GetBuildNumber() + ") bv=1", Part<TMP_Text>(loading, "versionTextElement").text);
        settings.DebugMode = false;
        try
        {
            loading.Close();
            loading = Open<LoadingDialog>("LoadingDialog", LoadingDialog.LoadingMode.Default);
            // With debug off and no cheats, the version line is empty.
            Assert.Equal("", Part<TMP_Text>(loading, "versionTextElement").text);
            settings.CheatMode = true;
            Open<LoadingDialog>("LoadingDialog");
            // Reopened with no mode while open, the same instance redraws the line once CheatMode
            // is on.
            Assert.NotEqual("", Part<TMP_Text>(loading, "versionTextElement").text);
        }
        finally
        {
            // Puts the shared settings back for other tests.
            settings.DebugMode = true;
            settings.CheatMode = false;
        }
    }

    [Fact]
    public void SupportButtonAfter90SecondsOfResourcesLoadingOpensTheMailWhenOnline()
    {
        TestGame.Start();
        var loading = Open<LoadingDialog>("LoadingDialog", LoadingDialog.LoadingMode.Locations);
        var support = loading.transform.Find("_supportButton").gameObject;
        // Time spent in Locations mode does not count towards the button.
        EngineLoop.Frames(2760);
        Assert.False(support.activeSelf);

        loading.ChangeLoadingMode(LoadingDialog.LoadingMode.Resources);
        // After the switch the button is still hidden at 2660 frames and shown by 2720.
        EngineLoop.Frames(2660);
        Assert.False(support.activeSelf);
        EngineLoop.Frames(60);
        Assert.True(support.activeSelf);

        // Offline the button stays for a retry and the no-connection dialog opens.
        int urls = Application.openedURLs.Count;
        loading.OnSupportBClick();
        Assert.True(support.activeSelf);
        Assert.Equal(urls, Application.openedURLs.Count);
        Assert.True(Dialogs.GetDialogByName<BaseDialog>("NoInternetDialog").IsOpened);

        // Online: the FAQ (its address comes from the back office, which answers nothing here), else the mail.
        Server.Instance.IsConnected = true;
        GameSettings settings = ResourceManager.GetGameSettings();
        try
        {
            settings.activateFAQButton = true;
            loading.OnSupportBClick();
            // Compared with the count from before: the FAQ path opens no URL.
            Assert.Equal(urls, Application.openedURLs.Count);
            settings.activateFAQButton = false;
            loading.OnSupportBClick();
        }
        finally
        {
            // A chained assignment: both the connection and the FAQ flag end up false.
            Server.Instance.IsConnected = settings.activateFAQButton = false;
        }
        // After the mail opens, the button is hidden and the dialog's canvas group stops taking
        // input.
        Assert.False(support.activeSelf);
        Assert.False(Part<CanvasGroup>(loading, "_canvasGroup").interactable);
        // The entry at index urls is the first URL opened in this test, so it is the mail link;
        // spaces in the subject are written as %20.
        Assert.StartsWith("mailto:support@game-support.example?subject=Loading%20problem&body=", Application.openedURLs[urls]);
        // Once unescaped, the body carries the player's coins from the stored progress, followed
        // by a Level line.
        Assert.Contains("Coins: " + StorageController.Instance.Progress.Coins + "\nLevel: ", System.Uri.UnescapeDataString(Application.openedURLs[urls]));
    }
}
