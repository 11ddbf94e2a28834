/*
 * Runs the live game through TestGame.Start or Boot and steps it with EngineLoop frames, pauses
 * and quits, then checks what GameController and its helpers leave in the progress save, the
 * dialogs, the scenes, the event queue and the purchase history. Most tests share singletons such
 * as StorageController, QuestSystem, ActionManager and EventManager. A test that changes settings,
 * the clock shift, handlers or login state therefore puts them back in a finally block.
 * TestGame.Boot restarts the game on the saved data, which is how persistence is checked. The
 * nested classes supply a controllable queued event, a bare store product and a purchase listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;
using Assets.Scripts.Quests;
using DevToDev;
using M3Tournaments;
using Match3Engine;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RunningGameTests
{
    /// <summary>
    /// Each shortcut is a property, so it looks the singleton up on every read and follows the new
    /// objects after TestGame.Boot or ResetProgress replaces them.
    /// </summary>
    private static ProgressData P => StorageController.Instance.Progress;
    private static GameSettings Settings => ResourceManager.GetGameSettings();
    private static IDialogManager Dialogs => ManagerLocator.Get<IDialogManager>();
    private static UIGameWindow GameUI => UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");

    /// <summary>
    /// Moves the game clock forward by seconds while act runs. Shift is set back to zero in
    /// finally, even when an assertion inside throws, so later code sees unshifted time.
    /// </summary>
    private static void Shifted(int seconds, Action act)
    {
        try
        {
            DateTimeUtils.Shift += seconds;
            act();
        }
        finally
        {
            DateTimeUtils.Shift = 0;
        }
    }

    /// <summary>
    /// The priority comes from an int cast to GameEventsPriority. Start only records started, and
    /// the event counts as completed only once the test sets done, which lets a test hold the queue
    /// on it.
    /// </summary>
    private class TestEvent : BaseGameEvent
    {
        public readonly string name;
        public bool started, done;

        public TestEvent(string name, int priority) : base((GameEventsPriority)priority)
        {
            this.name = name;
        }

        public override string GetName() => name;
        public override void Start() => started = true;
        public override bool IsCompleted() => done;
    }

    private class Product : IIapProduct
    {
        public string HistoryKey { get; set; }
        public float PriceUsd { get; set; }
    }

    private class PurchaseListener : IIapEventHandler
    {
        /// <summary>
        /// Gets one entry per notification, holding the deposit count read from the local save at
        /// that moment; three purchases giving 1, 2, 3 show each was already stored.
        /// </summary>
        public readonly List<int> saved = new List<int>();

        // The purchase is saved before the listeners hear of it.
        public void OnNewPurchaseProcessed(IIapProduct product, SourceParameters sourceParams, int totalDepositsCount, float totalSpentValue)
        {
            saved.Add(GlobalStorageController.Instance.LocalStorage.GetLocalSaves().IAPHistoryBlock.GetTotalDepositsCount());
        }
    }

    [Fact]
    public void StartMatch3PausesTheGardenAndReturnFromMatch3RestoresItInReverse()
    {
        GameController game = TestGame.Start();
        Quest arrival = QuestSystem.Instance.GetQuestByName("L1D1Q1Arrival");

        // StartMatch3 must hide the garden camera, location assets and HUD, block the dialog
        // queue, mark a cutscene open, pause passers and stop the garden queue; ReturnFromMatch3
        // is checked for undoing each of these.
        game.StartMatch3();
        Assert.True(game.IsMatch3State && Dialogs.StopShowQueue && ActionManager.Instance.IsCutSceneOpen && PassersController.Instance.IsPaused);
        Assert.False(game.GetMainCamera().gameObject.activeSelf || LocationAssetsHolder.Instance.gameObject.activeSelf || GameUI.hud.activeSelf);
        Assert.False(game.GardenSceneGameEventsQueue.IsActive);

        // A board is up: garden actions wait for the way back, where they run once.
        int runs = 0;
        // With a field in place, AddActionOnGardenLoadOrInvoke stores the action instead of
        // calling it.
        GameManager.Match3Module.FieldManager.GetNewMatch3Field(GameManager.Match3Module.GetLevelData(1, true));
        game.AddActionOnGardenLoadOrInvoke(() => runs++);
        Assert.Equal(0, runs);

        // A winning streak with a dialog open: the HUD stays hidden.
        arrival.Status = Quest.State.Available;
        P.WinningStreak = 1;
        Dialogs.Open<BaseDialog>("AnyDialog");
        game.ReturnFromMatch3();
        Assert.True(game.IsLocationState && !Dialogs.StopShowQueue && !ActionManager.Instance.IsCutSceneOpen && !PassersController.Instance.IsPaused);
        Assert.True(game.GetMainCamera().gameObject.activeSelf && LocationAssetsHolder.Instance.gameObject.activeSelf);
        Assert.False(GameManager.Match3Module.IsActive || GameUI.hud.activeSelf);
        Assert.Equal(1, runs);

        // The queued RunZeroQuestsGameEvent starts the zero quest made available meanwhile.
        EngineLoop.Frames(3);
        // Three frames are enough for the garden queue, reactivated by ReturnFromMatch3, to reach
        // the event and turn Available into Complete.
        Assert.Equal(Quest.State.Complete, arrival.Status);

        Dialogs.GetDialog<BaseDialog>("AnyDialog").CloseImmideatly();
        // A second return with no dialog open shows the HUD, and runs stays 1, so the stored
        // action is dropped after its single run instead of being kept for each return.
        game.ReturnFromMatch3();
        Assert.Equal(1, runs);
        Assert.True(GameUI.hud.activeSelf);

        // Back in the garden, the action is called at once: runs goes from 1 to 2 inside the call.
        game.AddActionOnGardenLoadOrInvoke(() => runs++);
        Assert.Equal(2, runs);
    }

    [Fact]
    public void TryReturnFromMatch3WaitsForTheLoadingAnimationAndThePendingSubscription()
    {
        GameController game = TestGame.Start();
        game.StartMatch3();
        // Pausing and resuming while on the board marks a subscription update as pending;
        // TryReturnFromMatch3 must wait for it as well as for the screen's Open animation.
        Assert.False(SubscriptionMainManager.Instance.PendingUpdate);
        EngineLoop.Pause(true);
        EngineLoop.Pause(false);
        Assert.True(SubscriptionMainManager.Instance.PendingUpdate);
        UISceneLoadingScreen screen = UIMainController.Instance.GetWindow<UISceneLoadingScreen>("SceneLoadingScreen");
        Animation animation = screen.GetComponentInChildren<Animation>(true);
        animation.Play("Open");
        // With half a second of Open animation, the game is still in match-3 ten frames later and
        // back in the location ten frames after that, with the pending update cleared.
        animation["Open"].length = 0.5f;

        game.TryReturnFromMatch3();
        Assert.True(screen.IsWindowVisible());
        EngineLoop.Frames(10);
        Assert.True(game.IsMatch3State);
        EngineLoop.Frames(10);
        Assert.True(game.IsLocationState);
        Assert.False(SubscriptionMainManager.Instance.PendingUpdate);
    }

    [Fact]
    public void LoadIslandAndLoadGardenSwitchScenesWithTheirLocations()
    {
        GameController game = TestGame.Start();
        game.LoadIsland();
        // Until polls up to 100 frames; the island counts as loaded only once its locations are
        // applied, and the island block then becomes the current location block.
        Assert.True(EngineLoop.Until(() => SceneManager.GetActiveScene().name == "Island" && game.Locations.IsApplied, 100));
        Assert.Same(StorageController.Instance.SavesData.ILB, StorageController.Instance.SavesData.GetCurrentLocationBlock());
        game.LoadGarden();
        Assert.True(EngineLoop.Until(() => SceneManager.GetActiveScene().name == "GardenScene", 100));
        EngineLoop.Frames(5);
        // Five extra frames after the scene switch let the garden locations be indexed again
        // before the building lookup.
        Assert.NotNull(game.Locations.GetBuildingByName("Fountain"));
        Assert.True(game.GardenSceneGameEventsQueue != null && game.GameStarted);
    }

    [Fact]
    public void UpdateRunsOnlyOnceStartedAndTicksHeartsPlayTimeRetentionSignInsUnitsAndQueue()
    {
        GameController game = TestGame.Start();
        // With GameStarted false, one frame must leave PlayDuration unchanged, so Update does
        // nothing before the start.
        game.GameStarted = false;
        float played = P.PlayDuration;
        EngineLoop.Frame();
        Assert.Equal(played, P.PlayDuration);
        game.GameStarted = true;

        int now = DateTimeUtils.GetCurrentTime();
        P.Hearts = 3;
        P.WaitingForNextHeart = false;
        // 299.99 s played crosses the 300 s milestone within the frame, which sends the analytics
        // event checked below.
        P.PlayDuration = 299.99f;
        // 200000 s ago is 2.31 days, which Retention records as 2; a last update 16 minutes old
        // counts as a new sign-in.
        P.CreateTime = now - 200000;
        P.Retention = 0;
        P.LastUpdateTime = now - 16 * 60;
        int signIns = P.SignInCount;
        // Marked done before it starts; the queue must still start it in this frame.
        var queued = new TestEvent("frame", 0) { done = true };
        game.GardenSceneGameEventsQueue.Enqueue(queued);
        EngineLoop.Frame();
        Assert.True(P.WaitingForNextHeart);
        // The range allows the clock to tick one second between reading now and running the frame.
        Assert.InRange(P.NextHeartRecoveryTime - now, Settings.heartRecoveryTime, Settings.heartRecoveryTime + 1);
        Assert.Contains(Analytics.Recorded, x => x.Key == "milestoneSeconds" && (int)x.Value.Values["seconds"] == 300);
        Assert.Equal(2, P.Retention);
        Assert.Equal(signIns + 1, P.SignInCount);
        Assert.True(queued.started);

        // Two recovery times later both hearts are back in one frame; a new day brings the daily bonus.
        int days = StorageController.Instance.SavesData.DailyBonusBlock.DaysCounter;
        // Shifted starts from zero, so this covers two recovery periods plus one day from now;
        // with 3 hearts and a full count of 5, both missing hearts come back in a single frame.
        Shifted(2 * Settings.heartRecoveryTime + 86400, () =>
        {
            EngineLoop.Frame();
            Assert.Equal(5, P.Hearts);
            Assert.False(P.WaitingForNextHeart);
            Assert.Equal(days + 1, StorageController.Instance.SavesData.DailyBonusBlock.DaysCounter);
        });

        // Unlimited hearts count down one second per second played, and the UI is told at zero.
        P.InfLeftDuration = 2;
        // 2 s left must reach exactly 0 within 70 frames and not go below it.
        EngineLoop.Frames(70);
        Assert.Equal(0, P.InfLeftDuration);
    }

    [Fact]
    public void HeartsStreaksAndBoosters()
    {
        GameController game = TestGame.Start();
        P.Hearts = 4;
        // 4 + 3 is capped at 5; one TrySubstractHeart and one RemoveOneHeart then leave 3.
        game.AddHearts(3);
        Assert.Equal(5, game.GetHearts());
        Assert.True(game.TrySubstractHeart());
        game.RemoveOneHeart();
        Assert.Equal(3, game.GetHearts());
        game.RefillHearts();
        Assert.Equal(5, game.GetHearts());

        // While unlimited no heart is taken, yet play is allowed.
        game.AddHoursNotLoseHearts(1);
        // AddHoursNotLoseHearts(1) grants 3600 s of unlimited hearts.
        Assert.Equal(3600, game.GetTimeLeftNotLoseHearts());
        Assert.False(game.TrySubstractHeart());
        Assert.Equal(5, game.GetHearts());
        P.Hearts = 0;
        Assert.True(game.IsHeartsAllowToPlay());

        // Granted with 3600 s, 100 s played, reopened 1000 s later: 900 s were not counted.
        int now = DateTimeUtils.GetCurrentTime();
        P.InfEndTime = now - 1000 + 3600;
        P.InfLeftDuration = 3500;
        // The end is now + 2600, below the stored 3500 s left, so the remaining duration is cut to
        // 2600.
        game.CheckReliableInfinityHearts();
        Assert.Equal(2600, P.InfLeftDuration);
        P.InfEndTime = now + 10000;
        // An end 10000 s away is more than the 2600 s left; the check then clears both the end
        // time and the duration, and with 0 hearts play is no longer allowed.
        game.CheckReliableInfinityHearts();
        Assert.Equal(0, P.InfLeftDuration + P.InfEndTime);
        Assert.False(game.IsHeartsAllowToPlay());

        P.Hearts = 2;
        P.WaitingForNextHeart = true;
        P.NextHeartRecoveryTime = now + 1000;
        Assert.True(game.IsWaitingForNextHeart(out int full));
        // With 2 hearts of 5, the first arrives at now + 1000 and each of the two after it adds
        // 1800 s, giving the time of a full refill.
        Assert.Equal(now + 1000 + 1800 * 2, full);
        Assert.InRange(game.GetHeartRecoveryTimeLeft(), 999, 1000);

        game.WinStreak();
        game.WinStreak();
        Assert.Equal(2, game.GetWinningStreakValue());
        game.UnwinUnloseStreak();
        game.LoseStreak();
        // After UnwinUnloseStreak and LoseStreak, the winning and unwin-unlose counters read 0 and
        // the losing streak reads 1.
        Assert.Equal((0, 1, 0), (game.GetWinningStreakValue(), game.GetLosingStreakValue(), game.GetUnwinUnloseStreak()));

        game.AddBooster((BoosterType)1, 2);
        // Two added and one used leaves 1; selection is kept apart from the count and is cleared
        // by ClearSelectedBoosters.
        Assert.True(game.UseBooster((BoosterType)1));
        Assert.Equal(1, game.GetBoosterCount((BoosterType)1));
        game.SelectBooster((BoosterType)1);
        Assert.True(game.IsBoosterSelected((BoosterType)1));
        game.ClearSelectedBoosters();
        Assert.False(game.IsBoosterSelected((BoosterType)1));
    }

    [Fact]
    public void ResetCountsTimeAwayGivesTheReturnBonusAndTheUpdateRewardOnlyOnceTheVersionGoesUp()
    {
        TestGame.Start();
        P.Hearts = 1;
        // Pausing saves the progress, so each Boot below starts from 1 heart.
        EngineLoop.Pause(true);
        // Both settings are changed here and put back in finally.
        Settings.getRewardForUpdate = true;
        Settings.actualAndroidVersion = 2;
        try
        {
            Shifted(5400, () =>
            {
                GameController game = TestGame.Boot();
                // 5400 s away is 90 minutes; the upper bound allows about six seconds of run time.
                Assert.InRange(game.AbsenceTimeInMinutes, 90f, 90.1f);
                Assert.True(P.GetRewardForUpdate);
                Assert.Equal(2, P.CurrentAndroidVersion);
                // The update reward is flagged and the version stored, yet after 90 minutes no
                // dialog opens at start.
                Assert.False(Dialogs.HasOpenedDialogs());

                P.GetRewardForUpdate = false;
                // Once the reward is recorded as received, a reboot must not flag it again.
                P.UpdRewardRecieved = true;
                EngineLoop.Pause(true);
                TestGame.Boot();
                Assert.False(P.GetRewardForUpdate);
            });

            // 8.5 days away: the 7-day mail opens; closing it gives its hearts.
            Shifted(8 * 86400 + 43200, () =>
            {
                // Shifted sets the clock again from zero, so this boot measures the full 8.5 days
                // and not the 90 minutes plus that.
                TestGame.Boot();
                Assert.True(Dialogs.HasOpenedDialogs());
                Dialogs.GetDialog<BaseDialog>("DefaultMailDialog").CloseImmideatly();
                Assert.Equal(5, P.Hearts);
            });
        }
        finally
        {
            Settings.getRewardForUpdate = false;
            Settings.actualAndroidVersion = 0;
        }
    }

    [Fact]
    public void UserInputIsSavedAndHandedToReferralsButAnEmptyKeyIsIgnored()
    {
        GameController game = TestGame.Start();
        // An empty key stores nothing, so ReferralUser stays at its default.
        game.SetUserInput("", "nobody");
        Assert.Equal("", PlayerPrefs.GetString("ReferralUser", ""));
        game.SetUserInput("ref", "friend42");
        Assert.Equal("friend42", PlayerPrefs.GetString("ReferralUser"));
        // The value survives a reboot and is read back by its key.
        Assert.Equal("friend42", TestGame.Boot().GetUserInput("ref"));
    }

    [Fact]
    public void RaiseEventReachesTheUnitsAndAWonEndlessLevelMakesGetRandomM3LevelPickAnother()
    {
        GameController game = TestGame.Start();
        // The endless level is chosen from 1 and 2 and stays the same on later calls and in the
        // Infinity match-3 type.
        int level = game.GetRandomM3Level();
        Assert.Contains(level, new[] { 1, 2 });
        Assert.Equal(level, game.GetRandomM3Level());
        Assert.Equal(level, GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Infinity).GetMatch3Level());

        // Winning that Infinity level sets InfM3LevelCompleted; the next pick must be the other
        // level, with 3 - level mapping 1 to 2 and 2 to 1, and the pick clears the flag.
        game.RaiseEvent(new LevelCompletedEventArgs { eventType = GameEventType.LevelCompleted, type = new Match3LevelType { match3Type = Match3Type.Infinity }, id = level, isCompleted = true });
        Assert.True(P.InfM3LevelCompleted);
        Assert.Equal(3 - level, game.GetRandomM3Level());
        Assert.False(P.InfM3LevelCompleted);
    }

    [Fact]
    public void ACompletedEndlessLevelIsPickedAgainWhenItIsTheOnlyOne()
    {
        GameController game = TestGame.Start();
        // Removing level 2 from the tournament level list leaves level 1 as the only choice, so
        // even a completed flag cannot move the pick.
        AssetBundlesLoader.Instance.GetBundleAssetByName<M3TournamentSettings>("settings", "M3TournamentsLevels").levels.Remove(2);
        Assert.Equal(1, game.GetRandomM3Level());
        P.InfM3LevelCompleted = true;
        Assert.Equal(1, game.GetRandomM3Level());
    }

    [Fact]
    public void ResetProgressAppliesTheNewSaveAndStartsAgain()
    {
        GameController game = TestGame.Start();
        var saves = new SavesData();
        saves.Fix();
        saves.Progress.Coins = 777;
        // ResetProgress stops the game at once and restarts it within 300 frames on this same
        // instance, so the 777 coins are read back and passers run again.
        game.ResetProgress(saves);
        Assert.False(game.GameStarted);
        Assert.True(EngineLoop.Until(() => game.GameStarted, 300));
        Assert.Same(saves, StorageController.Instance.SavesData);
        Assert.Equal(777, P.Coins);
        Assert.False(PassersController.Instance.IsPaused);
    }

    [Fact]
    public void PauseSavesAndSchedulesNotificationsResumeCancelsThemQuitSchedules()
    {
        GameController game = TestGame.Start();
        P.Hearts = 3;
        EngineLoop.Frame();
        // Pausing schedules exactly one notification and writes the 3 hearts into the local save;
        // resuming cancels it and records Time.time as the release time.
        EngineLoop.Pause(true);
        Assert.Single(AndroidNotificationCenter.Scheduled);
        Assert.Equal(3, GlobalStorageController.Instance.LocalStorage.GetLocalSaves().Progress.Hearts);
        EngineLoop.Pause(false);
        Assert.Empty(AndroidNotificationCenter.Scheduled);
        Assert.Equal(Time.time, game.LastApplicationReleaseTime);
        // Quitting schedules one notification again.
        EngineLoop.Quit();
        Assert.Single(AndroidNotificationCenter.Scheduled);
    }

    [Fact]
    public void FacebookRewardCoinsAreGivenOncePerProfile()
    {
        GameController game = TestGame.Start();
        int coins = P.Coins;
        game.AddFbRewardCoins(50);
        // The second grant adds nothing: coins rise by 50 once, and the grant is logged as a
        // currency movement with trigger fb_reward.
        game.AddFbRewardCoins(50);
        Assert.Equal(coins + 50, P.Coins);
        Assert.Contains(Analytics.Recorded, x => x.Key == "currencyMovement" && (string)x.Value.Values["triggerId"] == "fb_reward");
    }

    [Fact]
    public void GoToProgressCompletesTheQuestsUpToTheTargetAndCustomActionsPlayOnATempQuest()
    {
        GameController game = TestGame.Start();
        // Every quest in the test data ends Complete and the chapter's day id is 1; passing false
        // leaves isQuestsPassImmediately off.
        game.GoToProgress("L1D2Q1Gazebo", false);
        Assert.All(QuestSystem.Instance.AllQuests.Values, q => Assert.Equal(Quest.State.Complete, q.Status));
        Assert.Equal(1, QuestSystem.Instance.GetCurrentChapter().CurrentDayId);
        Assert.True(!game.isQuestsPassImmediately && ResourceManager.GetGeneralSettings().DebugMode);

        // The custom actions run in ActionManager for one frame and then stop.
        game.LoadCustomActions("CustomScene");
        Assert.True(ActionManager.Instance.IsRunning);
        EngineLoop.Frame();
        Assert.False(ActionManager.Instance.IsRunning);
    }

    [Fact]
    public void SceneLoadingFinishedSwitchesTheQueueOnAndItsAnimSendsTheOpeningEventOnce()
    {
        GameController game = TestGame.Start();
        var queued = new TestEvent("after load", 0);
        game.GardenSceneGameEventsQueue.IsActive = false;
        game.GardenSceneGameEventsQueue.Enqueue(queued);
        // While a match-3 field exists, SceneLoadingFinished leaves the garden queue off; after
        // Match3Module.End the same call switches it on and the queued event starts.
        GameManager.Match3Module.FieldManager.GetNewMatch3Field(GameManager.Match3Module.GetLevelData(1, true));
        game.SceneLoadingFinished();
        EngineLoop.Frame();
        Assert.False(queued.started);
        GameManager.Match3Module.End();
        game.SceneLoadingFinished();
        EngineLoop.Frame();
        Assert.True(queued.started);

        // Resetting the static flag shows that SceneLoadingFinishedAnim is what sets it.
        GameController.isSceneOpenedAfterLoading = false;
        game.SceneLoadingFinishedAnim();
        Assert.True(GameController.isSceneOpenedAfterLoading);
    }

    [Fact]
    public void TheQueueRunsOneEventAtATimeByPriorityThenAgeDroppingDuplicateNames()
    {
        TestGame.Start();
        EngineLoop.Frames(2);
        // Using a separate queue keeps the garden's own queue out of this check.
        var q = new GameEventsQueue { IsActive = true };
        // Priorities 2, 5, 5 at indices 7, 3, 9: the older 5 runs first.
        var i3 = new TestEvent("i3", 5);
        var i7 = new TestEvent("i7", 2);
        var i9 = new TestEvent("i9", 5);
        // dup shares i3's name and has the highest priority; it is refused because an event named
        // i3 is already queued, and it never starts.
        var dup = new TestEvent("i3", 9);
        foreach (var e in new[] { i7, i3, i9, dup })
            q.Enqueue(e);
        // Only one event runs at a time: i9 waits while i3 is not done and starts on the first
        // update after i3 completes.
        q.Update();
        Assert.True(i3.started && !i9.started && !i7.started && q.IsActive);
        q.Update();
        Assert.False(i9.started);
        i3.done = true;
        q.Update();
        Assert.True(i9.started);
        // A second i9 enqueued while the first is still current is refused; at priority 5 it would
        // otherwise start before i7 below.
        q.Enqueue(new TestEvent("i9", 5));
        i9.done = true;

        // Nothing advances while a cutscene runs.
        ActionManager.Instance.TryPlayCutscene("Any", null);
        q.Update();
        Assert.False(i7.started || dup.started);
        // One frame ends the cutscene; i7, the lowest priority, then starts and dup still does
        // not.
        EngineLoop.Frame();
        q.Update();
        Assert.True(i7.started);
        Assert.False(dup.started);
    }

    [Fact]
    public void MakeActionPopupAndQuestEventsRunThroughTheQueue()
    {
        TestGame.Start();
        EngineLoop.Frames(2);
        var q = new GameEventsQueue { IsActive = true };
        int n = 0;
        bool ready = false;
        // Each MakeActionGameEvent runs its action as it starts. The +10 action queued beside the
        // first never runs, since n stays 1 below.
        q.Enqueue(new MakeActionGameEvent(() => n++));
        q.Enqueue(new MakeActionGameEvent(() => n += 10));
        q.Update();
        Assert.Equal(1, n);
        q.Update();
        // The second argument is a condition: the action waits for it, so n stays 1 until ready
        // turns true and the next frame runs it.
        q.Enqueue(new MakeActionGameEvent(() => n++, () => ready));
        q.Update();
        EngineLoop.Frame();
        Assert.Equal(1, n);
        ready = true;
        EngineLoop.Frame();
        Assert.Equal(2, n);

        // A popup holds the queue until it is hidden; a postfix lets a second request for it wait.
        var popup = new ShowPopupGameEvent<UIBaseWindow>("Popup", w => w.OpenWindow());
        // The name is the window name followed by a dot and an empty postfix.
        Assert.Equal("window.Popup.", popup.GetName());
        q.Enqueue(popup);
        q.Enqueue(new ShowPopupGameEvent<UIBaseWindow>("Popup", w => n++));
        q.Enqueue(new ShowPopupGameEvent<UIBaseWindow>("Popup", w => n += 100, GameEventsPriority.Normal, "again"));
        q.Update();
        q.Update();
        // The first popup holds the queue, so neither later request has run yet.
        Assert.Equal(2, n);
        UIMainController.Instance.GetWindow<UIBaseWindow>("Popup").CloseWindow(false);
        q.Update();
        // n goes from 2 to 102, not 103: the postfixed request runs once the window is hidden, and
        // the duplicate without a postfix never does.
        Assert.Equal(102, n);

        // The quest event plays the cutscene at top priority and runs its action as it starts.
        q.Enqueue(new MakeActionGameEvent(() => n++));
        q.Enqueue(new RunQuestGameEvent("QuestScene", () => n += 1000));
        q.Update();
        // Enqueued after the +1 action, the quest event starts first: only its 1000 is added, and
        // the cutscene runs.
        Assert.Equal(1102, n);
        Assert.True(ActionManager.Instance.IsRunning);
        EngineLoop.Frame();
        q.Update();
        // Once the cutscene ends, the waiting action adds its 1.
        Assert.Equal(1103, n);
    }

    [Fact]
    public void LocationsIndexTheConfigBuildingsSaveTheirProgressAndTintShadows()
    {
        GameController game = TestGame.Start();
        LocationController locations = game.Locations;
        Building fountain = locations.GetBuildingByName("Fountain");
        // Fountain has save id 1, and an unknown name gives null.
        Assert.Same(fountain, locations.GetBuildingBySaveID(1));
        Assert.Null(locations.GetBuildingByName("Nowhere"));
        Assert.Equal(Building.State.NotBuilt, fountain.CurrentState);

        locations.ProgressBuilding("Fountain", "FountainGold");
        // ProgressBuilding is written to the save: after a reboot Fountain is Built with skin
        // FountainGold, and all skin options count as purchased.
        fountain = TestGame.Boot().Locations.GetBuildingByName("Fountain");
        Assert.Equal(Building.State.Built, fountain.CurrentState);
        Assert.Equal("FountainGold", fountain.CurrentSkin);
        Assert.True(fountain.SkinOptions.Values.All(x => x.Purchased));

        // The loaded location's building object shows the bought skin; an interior gets its icon on the next load.
        Assert.Equal(new[] { false, true }, fountain.Object.buildingSkins.Select(x => x.activeSelf));
        // A BuildingContainer named after the building gets its icon under the HUD's icons
        // container on the next OnChapterSwitch.
        new GameObject("Interior").AddComponent<BuildingContainer>().Name = "Fountain";
        GameController.Instance.OnChapterSwitch();
        Assert.NotNull(GameUI.iconsContainer.transform.Find("Fountain"));

        var park = new GameObject("Park");
        // Unity defers Awake and OnEnable of a component added to an inactive object, so
        // locationName and the child sprite are in place before LocationShadows starts.
        park.SetActive(false);
        LocationShadows shadows = park.AddComponent<LocationShadows>();
        shadows.locationName = "Park";
        SpriteRenderer sprite = new GameObject("Tree").AddComponent<SpriteRenderer>();
        sprite.transform.SetParent(park.transform);
        park.SetActive(true);
        GameController.Instance.OnChapterSwitch();
        // The tint is applied over frames: after 20 the sprite has the shadow colour, and after
        // switching off it is white again.
        GameController.Instance.Locations.ChangeLocationShadow("Park", true);
        EngineLoop.Frames(20);
        Assert.Equal(shadows.shadowColor, sprite.color);
        GameController.Instance.Locations.ChangeLocationShadow("Park", false);
        EngineLoop.Frames(20);
        Assert.Equal(Color.white, sprite.color);
    }

    [Fact]
    public void PurchasesAreRecordedSavedThenToldAndReadBack()
    {
        TestGame.Start();
        // A fresh history is not a depositor and averages 0 with no deposits.
        IAPHistory history = StorageController.Instance.IAPHistory;
        Assert.False(history.IsDepositor());
        Assert.Equal(0f, history.GetAverageDepositValue());
        var pack = new Product { HistoryKey = "coins", PriceUsd = 1.99f };
        var listener = new PurchaseListener();
        EventManager.Instance.AddHandlers(new[] { listener });
        try
        {
            // The third argument is stored with the purchase and matched by IsProductPurchased, so
            // pack with 2 is found and pack with 3 is not.
            history.AddNewPurchase(pack, new SourceParameters(), 2);
            history.AddNewPurchase(pack, new SourceParameters(), 1);
            history.AddNewPurchase(new Product { HistoryKey = "hearts", PriceUsd = 4.99f }, new SourceParameters());
        }
        finally
        {
            // Removed in finally so the listener hears no later purchases.
            EventManager.Instance.RemoveHandlers(new[] { listener });
        }
        Assert.Equal(new[] { 1, 2, 3 }, listener.saved);
        Assert.True(history.IsDepositor() && history.IsProductPurchased(pack, 2));
        Assert.False(history.IsProductPurchased(pack, 3) || history.IsProductPurchased(null, 0));
        // 1.99 + 1.99 + 4.99 = 8.97 spent, rounded up to 9; the average is 8.97 / 3 = 2.99, and
        // the largest single deposit is 4.99.
        Assert.Equal(9, history.GetTotalMoneySpentCeil());
        Assert.Equal(8.97f / 3, history.GetAverageDepositValue(), 3);
        Assert.Equal(4.99f, history.MaxDepositValue);
        // 100000 s is about 1.16 days, read as 1 day both since registration and since the last
        // purchase.
        Shifted(100000, () => Assert.Equal((1, 1), (history.GetDaysFromRegistration(), history.GetDaysWithoutPurchase())));

        // Two views of the same offer keep one entry, with version 3 after views of 3 and then 1.
        history.AddOfferView("offer", 3);
        history.AddOfferView("offer", 1);
        // SaveAll runs before the reboot, so the history read back comes from the save.
        StorageController.Instance.SaveAll();
        TestGame.Boot();
        history = StorageController.Instance.IAPHistory;
        Assert.Equal(3, history.GetTotalDepositsCount());
        Assert.True(history.IsProductPurchased(pack, 2));
        Assert.True(history.LastPurchaseUnixTime > 0);
        Assert.Equal(3, history.GetViewedOffers().Single().OfferVersion);
    }

    [Fact]
    public void ServerEventsSetTheInboxBadgeAndPassTournaments()
    {
        GameController game = TestGame.Start();
        // 3 requests plus 2 gifts make the inbox badge 5.
        var data = new CheckData { requests = 3, gifts = 2, payments = { new FBPaymentDTO { id = "pay" } } };
        EventManager.Instance.Call<IGameServerEventHandler>(x => x.OnCheckDataReceived(data));
        Assert.Equal(5, game.UINotifications.GetCount(MessagesManager.NotificationKey));

        // Facebook payments are checked only while signed in; offline they stay unconfirmed.
        var fb = new FBPaymentSystem();
        // With the Facebook payment system set, payment pay becomes unconfirmed only while
        // FB.IsLoggedIn is true; the login flag is reset in finally.
        IapController.Instance.PaymentSystem = fb;
        EventManager.Instance.Call<IGameServerEventHandler>(x => x.OnCheckDataReceived(data));
        Assert.Empty(fb.Unconfirmed);
        try
        {
            Facebook.Unity.FB.IsLoggedIn = true;
            EventManager.Instance.Call<IGameServerEventHandler>(x => x.OnCheckDataReceived(data));
            Assert.Contains("pay", fb.Unconfirmed);
        }
        finally
        {
            Facebook.Unity.FB.IsLoggedIn = false;
        }

        var tournaments = new List<M3TournamentDTO> { new M3TournamentDTO { id = "weekly" } };
        EventManager.Instance.Call<IGameServerEventHandler>(x => x.OnM3TournamentDataReceived(tournaments));
        // After the tournament data and a connection change, the tournament controller holds the
        // same list instance.
        EventManager.Instance.Call<IGameServerEventHandler>(x => x.ConnectionStatusChanged(true));
        Assert.Same(tournaments, ((IdleM3TournamentController)game.M3Tournaments).Tournaments);
    }
}
