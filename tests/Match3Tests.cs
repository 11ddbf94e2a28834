/*
 * Plays real match-3 levels from a started game. Play seeds both random sources with the level
 * number, registers a Recorder as a game unit and as an event handler, enters the level and waits
 * for the board to settle. Swap and FindSwap choose a neighbour swap by trying it on a grid of
 * chip ids. Settle waits twice for an idle, unshuffled session, so cascades and refills can
 * finish. Dispose removes the recorder and, if a level is still open, ends the session and returns
 * to the garden. The tests cover matching, winning and losing, shuffles, hints, goal order and
 * element data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Core;
using Match3Engine;
using UnityEngine;
using Xunit;

public partial class Match3Tests : IDisposable
{
    /// <summary>A level left unfinished is left as the game leaves it, so the garden runs on (its dialog queue).</summary>
    public void Dispose()
    {
        // The handler added in Play is removed even when the test ended back in the garden.
        EventManager.Instance.RemoveHandlers(new[] {_recorder});
        // HasInstance is checked so a test that never started the game skips the level teardown.
        if (GameController.HasInstance && GameController.Instance.IsMatch3State)
        {
            SessionAssistant.Instance.EndSession();
            GameController.Instance.ReturnFromMatch3();
        }
    }

    /// <summary>Told what a game unit and the level analytics are told.</summary>
    private class Recorder : IGameUnit, IMatch3LevelAnalyticsHandler
    {
        /// <summary>
        /// Gets one name per analytics callback, in order, so a test can compare the whole
        /// sequence.
        /// </summary>
        public readonly List<string> calls = new List<string>();
        public LevelCompletedEventArgs completed;
        public void OnGameReset() { }
        /// <summary>
        /// Keeps the last LevelCompletedEventArgs. Because of the ?? fallback, any other event
        /// leaves the stored value as it is.
        /// </summary>
        public void OnGameEvent(GameEventArgs args) { completed = args as LevelCompletedEventArgs ?? completed; }
        public void OnLevelLogicInit(LevelLogic levelLogic) { calls.Add("init"); }
        public void OnLevelStart() { calls.Add("start"); }
        public void OnLevelFinish() { calls.Add("finish"); }
        public void OnLevelSuccess(LevelFinishData lfd) { calls.Add("success"); }
        public void OnLevelFail() { calls.Add("fail"); }
        public void OnLevelQuit() { calls.Add("quit"); }
    }

    private static Match3Field Field => GameManager.Match3Module.FieldManager.Match3Field;
    private static SessionAssistant Session => SessionAssistant.Instance;

    /// <summary>The running game enters a level through its start window.</summary>
    private Recorder _recorder;

    private Recorder Play(int level)
    {
        GameController game = TestGame.Start();
        // Seeding with the level number makes anything dealt at random come out the same on each
        // run of that level.
        Randomizing.RandomProvider.Current = new Randomizing.RandomProvider(level);
        UnityEngine.Random.InitState(level);
        Recorder recorder = _recorder = new Recorder();
        // AddGameUnit is non-public, so it is called by reflection to make the recorder a game
        // unit. Dispose removes the event handler added next.
        typeof(GameController).GetMethod("AddGameUnit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, new object[] {recorder});
        EventManager.Instance.AddHandlers(new[] {recorder});
        TestGame.Play(level);
        Settle();
        return recorder;
    }

    internal static void Settle()
    {
        // Two rounds, with ten frames after each, so a cascade that starts again after the first
        // idle moment is also waited out. Each wait fails the test after 300.
        for (int i = 0; i < 2; i++, EngineLoop.Frames(10))
            Assert.True(EngineLoop.Until(() => Session.CanIWait() && !Session.shuffling, 300));
    }

    private static int Id(int x, int y)
    {
        // A missing slot gives null through ?., and an empty or destroyed chip converts to false;
        // in both cases the result is -1.
        Chip chip = Field.GetSlot(x, y)?.GetChild<Chip>();
        return chip ? chip.Id : -1;
    }

    /// <summary>A swap of two neighbours that lines up three of colour id (any colour for -1), found on the board's ids.</summary>
    private static (Slot, Slot) FindSwap(int id)
    {
        // The search works on a copy of the ids, so trying swaps never moves chips on the real
        // board.
        int w = Field.width, h = Field.height;
        int[,] g = new int[w, h];
        for (int x = 0; x < w; x++)
            for (int y = 0; y < h; y++)
                g[x, y] = Id(x, y);
        // Cells off the board read -2, a value no board cell holds, so counting stops at the
        // edges.
        int At(int x, int y) => x < 0 || y < 0 || x >= w || y >= h ? -2 : g[x, y];
        bool Line(int x, int y)
        {
            // Counts equal ids to the right, left, up and down. For example, r = 1 and l = 1 give
            // 2, which with the cell itself makes a line of three.
            int c = g[x, y], r = 0, l = 0, u = 0, d = 0;
            while (At(x + r + 1, y) == c) r++;
            while (At(x - l - 1, y) == c) l++;
            while (At(x, y + u + 1) == c) u++;
            while (At(x, y - d - 1) == c) d++;
            // An id of -1 accepts a line of any colour; otherwise the line must be of that colour.
            return (id < 0 || c == id) && (r + l >= 2 || u + d >= 2);
        }
        for (int x = 0; x < w; x++)
            for (int y = 0; y < h; y++)
                foreach ((int dx, int dy) in new[] {(1, 0), (0, 1)})
                {
                    if (x + dx >= w || y + dy >= h)
                        continue;
                    (g[x, y], g[x + dx, y + dy]) = (g[x + dx, y + dy], g[x, y]);
                    bool hit = Line(x, y) || Line(x + dx, y + dy);
                    (g[x, y], g[x + dx, y + dy]) = (g[x + dx, y + dy], g[x, y]);
                    if (hit)
                        return (Field.GetSlot(x, y), Field.GetSlot(x + dx, y + dy));
                }
        // (null, null) means no swap makes a line.
        return (null, null);
    }

    internal static void Swap(int id)
    {
        (Slot a, Slot b) = FindSwap(id);
        // When no swap makes the requested colour, any match is taken. The failure message records
        // the session state in case even that swap is refused.
        if (a == null)
            (a, b) = FindSwap(-1);
        Assert.True(ControlAssistant.Instance.Swap(a, b), $"{a.x},{a.y} {b.x},{b.y} moves {Session.MovesCount} playing {Session.isPlaying} shuffling {Session.shuffling} wait {Session.CanIWait()} locked {ControlAssistant.Instance.IsLocked}");
        Settle();
    }

    [Fact]
    public void SwapMatchRemovesTheChipsGravityRefillsAndTheGoalCountsDown()
    {
        Play(2);
        Assert.True(GameManager.Match3Module.IsActive);
        // Level 2 starts with 3 moves shown on the HUD.
        Assert.Equal(3, LevelLoadController.Instance.HUDGetter.MovesCount);
        CollectingProgressData goal = SessionAssistant.logic.Collecting.Single();
        (Slot a, Slot b) = FindSwap(0);
        Chip moved = a.GetChild<Chip>(), other = b.GetChild<Chip>();

        // A slot swapped with itself is refused and costs no move, so one real swap leaves 2.
        Assert.False(ControlAssistant.Instance.Swap(a, a)); // not a neighbour
        Assert.True(ControlAssistant.Instance.Swap(a, b));
        Assert.True(moved.destroing || other.destroing); // the matched chip leaves the board
        // Right after the swap, the chip being destroyed has already left its slot.
        Assert.Null(moved.destroing ? moved.Parent : other.Parent);
        Settle();

        Assert.True(goal.collected >= 3);
        Assert.Equal(2, Session.MovesCount);
        Assert.Equal(2, LevelLoadController.Instance.HUDGetter.MovesCount);
        // Once settled, every slot holds a chip again and the count is back to 25.
        Assert.All(Field.allSlots, s => Assert.NotNull(s.GetChild<Chip>()));
        Assert.Equal(25, Field.allChips.Count);
    }

    [Fact]
    public void TheStartWindowSpendsAHeartAndTheWonLevelGivesItsSavedKeysAndCoinsBackInTheGarden()
    {
        // Entering the level spends a heart, leaving 4.
        Recorder recorder = Play(1); // the window opened as the Christmas start dialog opens it
        var progress = StorageController.Instance.Progress;
        (int stars, int coins) = (progress.Stars, progress.Coins);
        Assert.Equal(4, progress.Hearts);
        Slot s00 = Field.GetSlot(0, 0), s10 = Field.GetSlot(1, 0);
        while (!SessionAssistant.logic.IsComplete)
            Swap(0);
        Assert.True(EngineLoop.Until(() => recorder.completed != null, 300));
        Assert.True(recorder.completed.isCompleted);
        Assert.Equal(1, recorder.completed.id);
        Assert.Equal(Match3Type.Default, recorder.completed.type.match3Type);
        Assert.Equal(new[] {"init", "start", "finish", "success"}, recorder.calls);
        // Once the level is complete, the board takes no more swaps.
        Assert.False(ControlAssistant.Instance.Swap(s00, s10));

        Assert.True(EngineLoop.Until(() => GameController.Instance.IsLocationState, 300));
        Assert.False(GameManager.Match3Module.IsActive);
        var settings = GameManager.Match3Module.GetModuleSettings<Match3ModuleSettings>();
        // Rebooting reloads progress from the saves, which shows the win's keys and coins were
        // written.
        TestGame.Boot();
        progress = StorageController.Instance.Progress;
        Assert.Equal((stars + settings.completeLevelKeys, coins + settings.completeLevelCoins), (progress.Stars, progress.Coins));

        // With no hearts the saved level does not start. With one heart it starts level 2, the
        // level after the win.
        progress.Hearts = 0;
        TestGame.PlayTheSavedLevel();
        Assert.False(GameController.Instance.IsMatch3State || GameManager.Match3Module.IsActive);
        progress.Hearts = 1;
        TestGame.PlayTheSavedLevel();
        Assert.Equal(2, progress.Match3Level);
        Assert.Equal(2, LevelLoadController.Instance.LoadedLevelNum);
    }

    [Fact]
    public void TheOtherLevelLosesWhenTheMovesRunOut()
    {
        Recorder recorder = Play(2);
        // Three swaps of any colour use up level 2's three moves without meeting its goal.
        for (int i = 0; i < 3; i++)
            Swap(-1);
        Assert.True(EngineLoop.Until(() => recorder.completed != null, 300));

        Assert.False(recorder.completed.isCompleted);
        Assert.Equal(new[] {"init", "start", "finish", "fail"}, recorder.calls);
        // The loss raises the default losing streak to 1.
        Assert.Equal(1, StorageController.Instance.SavesData.Match3Block.DefaultLevelLosingStreak);
        Assert.True(EngineLoop.Until(() => GameController.Instance.IsLocationState, 300));
    }

    [Fact]
    public void ALevelWithNoMoveShufflesIntoOneWithMovesAndNoReadyMatch()
    {
        Play(3);
        // Level 3's ids before the shuffle, in allSlots order. No swap in this layout makes a
        // line.
        int[] before = {0, 1, 0, 1, 2, 1, 2, 0, 0, 0, 2, 2, 2, 0, 1, 0};
        int[] after = Field.allSlots.Select(s => Id(s.x, s.y)).ToArray();

        Assert.NotEqual(before, after);
        // The sorted ids are equal, so the shuffle only moved chips and added or removed none.
        Assert.Equal(before.OrderBy(i => i), after.OrderBy(i => i));
        Assert.NotNull(FindSwap(-1).Item1);
        Assert.Equal(0, SessionAssistant.logic.Collecting[0].collected); // nothing matched by itself
        // Nothing is left waiting, shuffling or locked, so the board is ready for input.
        Assert.Equal(0, Session.waiting);
        Assert.False(Session.shuffling || ControlAssistant.Instance.IsLocked);
    }

    [Fact]
    public void AMoveLeftAfterASwapIsFoundSoTheBoardDoesNotShuffle()
    {
        Play(13); // 4x4, no refill
        Assert.True(ControlAssistant.Instance.Swap(Field.GetSlot(0, 2), Field.GetSlot(1, 2))); // column 1 matches, its top chip falls
        Settle();
        EngineLoop.Frames(30);
        int[] left = {0, 3, 3, 1, 3, -1, -1, -1, 1, 1, 2, 2, 1, 1, 2, 2}; // x by x, y up: one move left, (0,0)-(1,0)
        // Index i maps to x = i / 4 and y = i % 4, so each run of four is one column from the
        // bottom up. The -1 entries are the three slots left empty.
        Assert.Equal(left, Enumerable.Range(0, 16).Select(i => Id(i / 4, i % 4)));
        // The swap succeeds, showing the remaining move was found and no shuffle moved those
        // chips.
        Assert.True(ControlAssistant.Instance.Swap(Field.GetSlot(0, 0), Field.GetSlot(1, 0)));
    }

    [Fact]
    public void ALevelNoShuffleCanHelpReloadsAndEachReloadShufflesAgain()
    {
        Recorder recorder = Play(4); // 2x2: no line of three can ever form
        // 300 frames leave room for several reloads. More than three inits shows each reload
        // starts the level logic again.
        EngineLoop.Frames(300);
        Assert.True(recorder.calls.Count(c => c == "init") > 3);
    }

    [Fact]
    public void HintsFlashAMoveAfterFiveIdleSeconds()
    {
        // Time is read before Play, so the 5 to 5.5 s range also takes in the time spent entering
        // the level.
        float start = Time.time;
        Play(2);
        Assert.True(EngineLoop.Until(() => Field.allChips.Any(c => c.AnimationName == "Flashing"), 300));
        Assert.InRange(Time.time - start, 5f, 5.5f);
        Swap(-1);
        // A swap clears the flashing hint.
        Assert.DoesNotContain(Field.allChips, c => c.AnimationName == "Flashing");
    }

    [Fact]
    public void TasksManagerSortsTheTargetsByPriorityAndAddsTheLizard()
    {
        TestGame.Start();
        var fd = ScriptableObject.CreateInstance<Match3Level.FieldDataSO>();
        // The null goal and the goal with count 0 are skipped, and the lizard settings add a
        // target. With priorities 5, 3 and 1, highest first, the needs read 2, 3, 4.
        fd.goals = new[] {new Match3Level.Goal {colorId = 1, count = 4, goalPriority = 1}, null, new Match3Level.Goal {colorId = 2, count = 0, goalPriority = 9}, new Match3Level.Goal {colorId = 3, count = 2, goalPriority = 5}};
        fd.lizardSettings = new Match3Level.GoalSettings {count = 3, goalPriority = 3};
        TasksManager tasks = GameManager.Match3Module.TasksManager;

        Assert.Equal(new[] {3, 15, 1}, tasks.GetTargetsIds(fd));
        Assert.Equal(new[] {2, 3, 4}, tasks.GetTargetsList(fd).Select(t => t.need));
        // Null level data gives an empty list.
        Assert.Empty(tasks.GetTargetsList(null));
    }

    [Fact]
    public void ElementDataToolsTurnsACellIntoItsSharedElementData()
    {
        TestGame.Start();
        List<BaseElementData> got = new List<BaseElementData>(), again = new List<BaseElementData>();
        // One cell can yield several element data, handed to the callback in a fixed order: wall,
        // berry, water, lifebuoy, snail.
        ElementDataTools.SetElementDataFromCellData(new Match3Level.CellData {borderUp = true, fruit = 2, water = true, lifebuoy = 0, snail = true}, null, 0, 0, got.Add);
        ElementDataTools.SetElementDataFromCellData(new Match3Level.CellData {fruit = 2}, null, 1, 0, again.Add);
        ElementDataTools.SetElementDataFromCellData(new Match3Level.CellData {fruit = 3, star = true}, null, 2, 0, again.Add);
        ElementDataTools.SetElementDataFromCellData(new Match3Level.CellData {fruit = 7, lifebuoy = 0}, null, 3, 0, again.Add);

        Assert.Equal(new[] {typeof(WallElementData), typeof(BerryElementData), typeof(WaterElementData), typeof(LifebuoyElementData), typeof(SnailElementData)}, got.Select(d => d.GetType()));
        Assert.True(((WallElementData)got[0]).top && !((WallElementData)got[0]).left);
        // Fruit 2 gives a berry with chip generation id 3.
        Assert.Equal(3, got[1].GetChipGenerationId());
        Assert.Same(got[1], again[0]); // equal data is shared
        Assert.IsType<BerryWSElementData>(again[1]); // a star fruit is the other variant
        Assert.Equal(2, again.Count); // fruit 7 is no berry, a lifebuoy only counts on water
    }
}
