/*
 * Checks the level analytics events the game records. Each level test starts the game, seeds the
 * board, plays or quits a level, waits for the return to the garden and then reads the recorded
 * events whose names start with "level". Play clears Analytics.Recorded before the level begins,
 * so Events sees only that level's start and end. Events must run after the level has ended,
 * because it waits for the location state. The last test builds level data by hand and gives it
 * straight to MechanicsCollector, with no level running.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using DevToDev;
using Match3Engine;
using Match3Level;
using UnityEngine;
using Xunit;

public class LevelAnalyticsTests
{
    /// <summary>Enters the level from the running game as Match3Tests does, the board dealt from seed.</summary>
    private static void Play(int level, int seed)
    {
        TestGame.Start();
        Analytics.Recorded.Clear();
        // Both random sources get the same seed, so for a given seed the dealt board and the swaps
        // Match3Tests.Swap finds come out the same on each run.
        Randomizing.RandomProvider.Current = new Randomizing.RandomProvider(seed);
        Random.InitState(seed);
        TestGame.Play(level);
        // Settle waits until the session is idle and not shuffling, so the test can swap or read
        // the field as soon as Play returns.
        Match3Tests.Settle();
    }

    /// <summary>The level events the analytics SDK recorded, once the game is back in the garden.</summary>
    private static Dictionary<string, Dictionary<string, object>> Events()
    {
        // The wait has a limit of 600. A level that never ends fails here, before any event is
        // read.
        Assert.True(EngineLoop.Until(() => GameController.Instance.IsLocationState, 600));
        // Each event name becomes one key holding its value map. If two recorded entries shared a
        // name, ToDictionary would throw.
        return Analytics.Recorded.Where(e => e.Key.StartsWith("level")).ToDictionary(e => e.Key, e => e.Value.Values);
    }

    /// <summary>
    /// Returns the named entries in the given order, so a whole row of values can be checked in one
    /// Assert.Equal. A missing key throws KeyNotFoundException.
    /// </summary>
    private static object[] Values(Dictionary<string, object> e, params string[] keys) => keys.Select(k => e[k]).ToArray();

    [Fact]
    public void AWonLevelSendsStartWithItsMechanicsThenCompletedWithMovesBoostersAndPurchases()
    {
        Play(5, 1);
        GameController game = GameController.Instance;
        // Coins are set after the level has started. 300 covers two boosters of type 1, which the
        // completed event reports as 200 coins spent, with goldValue 100 for the one booster used.
        StorageController.Instance.Progress.Coins = 300;
        Assert.True(game.TryBuyBoosters((BoosterType)1, 2));
        Assert.True(game.UseBooster((BoosterType)1));
        IAPHistory history = StorageController.Instance.IAPHistory;
        // Only this purchase carries a source id. The expected gross is written as (double)1.99f
        // because the price is held as a float and gets widened.
        history.AddNewPurchase(new IAPMobileProduct {productKey = "coins", priceUsd = 1.99f}, new SourceParameters {sourceId = "bank"});
        history.AddNewPurchase(new IAPMobileProduct {productKey = "pack", priceUsd = 5f}, new SourceParameters()); // not for the level
        // Keeps matching colour 0, or any colour when no such swap exists, until the logic reports
        // the level complete. Only then are the moves left read.
        while (!SessionAssistant.logic.IsComplete)
            Match3Tests.Swap(0);
        int moves = SessionAssistant.logic.MovesCount;

        var events = Events();
        Assert.Equal(new[] {"levelStart", "levelCompleted"}, events.Keys);
        Assert.Equal("Ice;Stone", events["levelStart"]["mechanics"]);
        var end = events["levelCompleted"];
        // movesTotal is the level's 10 moves, and movesLeft must equal what the session still
        // holds at the win.
        Assert.Equal(new object[] {"Completed", 5, "0:6/6", moves, 10}, Values(end, "completedType", "level", "goals", "movesLeft", "movesTotal"));
        // a booster used at its price, the coins paid for two, the win's coins, the bank purchase (the first deposit)
        Assert.Equal(new object[] {"1:1", 100, 200, 20, (double)1.99f, 1, 1}, Values(end, "boosters", "goldValue", "coinsSpent", "coinsEarned", "gross", "newDepositor", "depositor"));
        // A won level carries no heart recovery time.
        Assert.False(end.ContainsKey("noHeartsRecoveryTimeLeft"));
    }

    [Fact]
    public void ALostLevelSendsFailedWithNoMovesLeftAndTheHeartRecoveryOnTheLastHeart()
    {
        Play(2, 2);
        // The player is left with one heart, so this loss spends the last one and the failed event
        // carries noHeartsRecoveryTimeLeft.
        StorageController.Instance.Progress.Hearts = 1;
        // Level 2 allows three moves. Three swaps of any colour use them all, giving movesLeft 0
        // and movesTotal 3.
        for (int i = 0; i < 3; i++)
            Match3Tests.Swap(-1);

        var events = Events();
        // A level with no special elements still sends the mechanics key, with an empty string as
        // its value.
        Assert.Equal("", events["levelStart"]["mechanics"]);
        var end = events["levelFailed"];
        Assert.Equal(new object[] {"Failed", 0, 3, ""}, Values(end, "completedType", "movesLeft", "movesTotal", "boosters"));
        // Only the ends of the goals string are fixed. The middle count depends on how many chips
        // the three swaps matched.
        Assert.Matches("^0:[0-9]+/60$", (string)end["goals"]);
        Assert.True(end.ContainsKey("noHeartsRecoveryTimeLeft"));
    }

    [Fact]
    public void TheHudsExitButtonLeavesALevelDuringItsShuffleAsALossAndTheNextLevelRefillsAndTakesSwaps()
    {
        TestGame.Start();
        Analytics.Recorded.Clear();
        // The test waits for the shuffle to start and presses exit while it is still running.
        TestGame.Play(3); // no move: it shuffles
        Assert.True(EngineLoop.Until(() => SessionAssistant.Instance.shuffling, 30));
        LevelLoadController.Instance.HUDGetter.exitButton.onClick.Invoke();

        // Quitting is reported as a failed level with completedType QuitToMenu. It raises the
        // losing streak to 1 and clears LevelStarted.
        Assert.Equal("QuitToMenu", Events()["levelFailed"]["completedType"]);
        Match3Block block = StorageController.Instance.SavesData.Match3Block;
        Assert.Equal(1, block.DefaultLevelLosingStreak);
        Assert.False(block.LevelStarted);
        // Playing another level straight after shows that quitting during a shuffle left the
        // engine able to refill the board and take swaps.
        TestGame.Play(2);
        Match3Tests.Settle();
        Match3Tests.Swap(-1);
        // Every slot holds a chip after the swap, which shows the refill ran.
        Assert.All(GameManager.Match3Module.FieldManager.Match3Field.allSlots, s => Assert.NotNull(s.GetChild<Chip>()));
        LevelLoadController.Instance.HUDGetter.exitButton.onClick.Invoke();
        Assert.True(EngineLoop.Until(() => GameController.Instance.IsLocationState, 600));
    }

    [Fact]
    public void MechanicsAreListedOnceSortedAndButterflyAndNutsReadTheirOwnSettings()
    {
        // Mechanics come from the goals, from the slot elements and from the settings counts. The
        // string is sorted alphabetically and has no repeats.
        var fd = ScriptableObject.CreateInstance<FieldDataSO>();
        fd.goals = new[] {new Goal {colorId = (int)ChipType.Umbrella}, new Goal {colorId = (int)ChipType.Jam}, new Goal {colorId = 43}};
        fd.slots = new[] {new SlotData(), new SlotData()};
        fd.slots[0].elements.Add(ScriptableObject.CreateInstance<JamElementData>());
        fd.slots[1].elements.Add(ScriptableObject.CreateInstance<IceElementData>());
        // A new collector on each call keeps every assertion independent of the previous
        // collection.
        string Mechanics()
        {
            var collector = new MechanicsCollector();
            collector.CollectMechanics(fd);
            return collector.MechanicsToString();
        }

        // Butterfly enters the list only through its settings count.
        fd.butterflySettings.count = 2;
        Assert.Equal("BerryWS;Butterfly;Ice;Juice;Umbrella", Mechanics());
        (fd.butterflySettings.count, fd.nutsSettings.count, fd.lizardSettings.count) = (0, 1, 1);
        Assert.Equal("BerryWS;Ice;Juice;Lizard;Nut;Umbrella", Mechanics());
        // The local function reads fd each time it is called, so after this line it collects from
        // null and returns an empty string.
        fd = null;
        Assert.Equal("", Mechanics());
    }
}
