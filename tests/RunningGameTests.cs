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
    private static ProgressData P => StorageController.Instance.Progress;
    private static GameSettings Settings => ResourceManager.GetGameSettings();
    private static IDialogManager Dialogs => ManagerLocator.Get<IDialogManager>();
    private static UIGameWindow GameUI => UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");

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
        public readonly List<string> told = new List<string>();

        public void OnNewPurchaseProcessed(IIapProduct product, SourceParameters sourceParams, int totalDepositsCount, float totalSpentValue)
        {
            // Saved before the listeners hear of it.
            told.Add(product.HistoryKey + totalDepositsCount + "/" + totalSpentValue + "/" + PlayerPrefs.HasKey("x"));
        }
    }

    [Fact]
    public void StartMatch3PausesTheGardenAndReturnFromMatch3RestoresItInReverse()
    {
        GameController game = TestGame.Start();
        Quest arrival = QuestSystem.Instance.GetQuestByName("L1D1Q1Arrival");

        game.StartMatch3();
        Assert.True(game.IsMatch3State && Dialogs.StopShowQueue && ActionManager.Instance.IsCutSceneOpen && PassersController.Instance.IsPaused);
        Assert.False(game.GetMainCamera().gameObject.activeSelf || LocationAssetsHolder.Instance.gameObject.activeSelf || GameUI.hud.activeSelf);
        Assert.False(game.GardenSceneGameEventsQueue.IsActive);

        // A board is up: garden actions wait for the way back, where they run once.
        int runs = 0;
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
        Assert.Equal(Quest.State.Complete, arrival.Status);

        Dialogs.GetDialog<BaseDialog>("AnyDialog").CloseImmideatly();
        game.ReturnFromMatch3();
        Assert.Equal(1, runs);
        Assert.True(GameUI.hud.activeSelf);

        game.AddActionOnGardenLoadOrInvoke(() => runs++);
        Assert.Equal(2, runs);
    }

    [Fact]
    public void TryReturnFromMatch3WaitsForTheLoadingAnimationAndThePendingSubscription()
    {
        GameController game = TestGame.Start();
        game.StartMatch3();
        Assert.False(SubscriptionMainManager.Instance.PendingUpdate);
        EngineLoop.Pause(true);
        EngineLoop.Pause(false);
        Assert.True(SubscriptionMainManager.Instance.PendingUpdate);
        UISceneLoadingScreen screen = UIMainController.Instance.GetWindow<UISceneLoadingScreen>("SceneLoadingScreen");
        Animation animation = screen.GetComponentInChildren<Animation>(true);
        animation.Play("Open");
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
        Assert.True(EngineLoop.Until(() => SceneManager.GetActiveScene().name == "Island" && game.Locations.IsApplied, 100));
        Assert.Same(StorageController.Instance.SavesData.ILB, StorageController.Instance.SavesData.GetCurrentLocationBlock());
        game.LoadGarden();
        Assert.True(EngineLoop.Until(() => SceneManager.GetActiveScene().name == "GardenScene", 100));
        EngineLoop.Frames(5);
        Assert.NotNull(game.Locations.GetBuildingByName("Fountain"));
        Assert.True(game.GardenSceneGameEventsQueue != null && game.GameStarted);
    }

    [Fact]
    public void UpdateRunsOnlyOnceStartedAndTicksHeartsPlayTimeRetentionSignInsUnitsAndQueue()
    {
        GameController game = TestGame.Start();
        game.GameStarted = false;
        float played = P.PlayDuration;
        EngineLoop.Frame();
        Assert.Equal(played, P.PlayDuration);
        game.GameStarted = true;

        int now = DateTimeUtils.GetCurrentTime();
        P.Hearts = 3;
        P.WaitingForNextHeart = false;
        P.PlayDuration = 299.99f;
        P.CreateTime = now - 200000;
        P.Retention = 0;
        P.LastUpdateTime = now - 16 * 60;
        int signIns = P.SignInCount;
        var queued = new TestEvent("frame", 0) { done = true };
        game.GardenSceneGameEventsQueue.Enqueue(queued);
        EngineLoop.Frame();
        Assert.True(P.WaitingForNextHeart);
        Assert.InRange(P.NextHeartRecoveryTime - now, Settings.heartRecoveryTime, Settings.heartRecoveryTime + 1);
        Assert.Contains(Analytics.Recorded, x => x.Key == "milestoneSeconds" && (int)x.Value.Values["seconds"] == 300);
        Assert.Equal(2, P.Retention);
        Assert.Equal(signIns + 1, P.SignInCount);
        Assert.True(queued.started);

        // Two recovery times later both hearts are back in one frame; a new day brings the daily bonus.
        int days = StorageController.Instance.SavesData.DailyBonusBlock.DaysCounter;
        Shifted(2 * Settings.heartRecoveryTime + 86400, () =>
        {
            EngineLoop.Frame();
            Assert.Equal(5, P.Hearts);
            Assert.False(P.WaitingForNextHeart);
            Assert.Equal(days + 1, StorageController.Instance.SavesData.DailyBonusBlock.DaysCounter);
        });

        // Unlimited hearts count down one second per second played, and the UI is told at zero.
        P.InfLeftDuration = 2;
        EngineLoop.Frames(70);
        Assert.Equal(0, P.InfLeftDuration);
    }

    [Fact]
    public void HeartsStreaksAndBoosters()
    {
        GameController game = TestGame.Start();
        P.Hearts = 4;
        game.AddHearts(3);
        Assert.Equal(5, game.GetHearts());
        Assert.True(game.TrySubstractHeart());
        game.RemoveOneHeart();
        Assert.Equal(3, game.GetHearts());
        game.RefillHearts();
        Assert.Equal(5, game.GetHearts());

        // While unlimited no heart is taken, yet play is allowed.
        game.AddHoursNotLoseHearts(1);
        Assert.Equal(3600, game.GetTimeLeftNotLoseHearts());
        Assert.False(game.TrySubstractHeart());
        Assert.Equal(5, game.GetHearts());
        P.Hearts = 0;
        Assert.True(game.IsHeartsAllowToPlay());

        // Granted with 3600 s, 100 s played, reopened 1000 s later: 900 s were not counted.
        int now = DateTimeUtils.GetCurrentTime();
        P.InfEndTime = now - 1000 + 3600;
        P.InfLeftDuration = 3500;
        game.CheckReliableInfinityHearts();
        Assert.Equal(2600, P.InfLeftDuration);
        P.InfEndTime = now + 10000;
        game.CheckReliableInfinityHearts();
        Assert.Equal(0, P.InfLeftDuration + P.InfEndTime);
        Assert.False(game.IsHeartsAllowToPlay());

        P.Hearts = 2;
        P.WaitingForNextHeart = true;
        P.NextHeartRecoveryTime = now + 1000;
        Assert.True(game.IsWaitingForNextHeart(out int full));
        Assert.Equal(now + 1000 + 1800 * 2, full);
        Assert.InRange(game.GetHeartRecoveryTimeLeft(), 999, 1000);

        game.WinStreak();
        game.WinStreak();
        Assert.Equal(2, game.GetWinningStreakValue());
        game.UnwinUnloseStreak();
        game.LoseStreak();
        Assert.Equal((0, 1, 0), (game.GetWinningStreakValue(), game.GetLosingStreakValue(), game.GetUnwinUnloseStreak()));

        game.AddBooster((BoosterType)1, 2);
        Assert.True(game.UseBooster((BoosterType)1));
        Assert.Equal(1, game.GetBoosterCount((BoosterType)1));
        game.SelectBooster((BoosterType)1);
        Assert.True(game.IsBoosterSelected((BoosterType)1));
        game.ClearSelectedBoosters();
        Assert.False(game.IsBoosterSelected((BoosterType)1));
    }
}
