/*
 * Exercises the debug cheats panel and the mechanics' mini logics on levels entered through
 * Match3Tests.Play, which returns a Recorder holding the level-completed event. The cheats are
 * reached through CheatsLogic.Instance once the level's HUD is up. The tests drive its editor,
 * panel toggle, speed slider, level jump and bonus spawning, then check the board, the session and
 * the saved progress. The mini-logic test builds level data by hand, initializes
 * MiniLogicAssistant with it over a running level, and shows the win waits until those logics are
 * complete.
 */
using System.Linq;
using Core.InputModule.GameHandlers;
using Match3Engine;
using Match3Level;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The debug panel's cheats and the mechanics' mini logics, on levels played from the running game.</summary>
public partial class Match3Tests
{
    /// <summary>The cheats panel the level's HUD brings.</summary>
    private static CheatsLogic Cheats() => CheatsLogic.Instance;

    [Fact]
    public void CheatsForceTheFinishAndOpenTheEditorOverTheLevel()
    {
        Recorder recorder = Play(2);
        CheatsLogic cheats = Cheats();
        HUDController hud = LevelLoadController.Instance.HUDGetter;
        cheats.OpenM3Creator();
        // Opening the editor hides both the HUD and the field, and its close button shows both
        // again.
        Assert.False(hud.IsHUDShown || Field.gameObject.activeSelf);
        M3Creator.M3CreatorController.Instance.closeB.onClick.Invoke();
        Assert.True(hud.IsHUDShown && Field.gameObject.activeSelf);

        // The forced win reaches the recorder after some frames, and only then does the game
        // return to the garden.
        cheats.ForceFinishlevel();
        Assert.True(EngineLoop.Until(() => recorder.completed != null, 300));
        Assert.True(recorder.completed.isCompleted); // won without a move
        Assert.True(EngineLoop.Until(() => GameController.Instance.IsLocationState, 300));

        recorder.completed = null;
        // With no level data loaded, the 30 frames give a late completion the time to show, and
        // none comes.
        LevelLoadController.Instance.currLevelData = null;
        cheats.ForceFinishlevel(); // no level loaded: nothing happens
        EngineLoop.Frames(30);
        Assert.Null(recorder.completed);
    }

    [Fact]
    public void TheHudsSettingsToggleShowsTheCheatsWhoseSliderSetsTheSpeedAndWhoseEditorTakesARocketBox()
    {
        Play(2);
        HUDController hud = LevelLoadController.Instance.HUDGetter;
        CheatsLogic cheats = Cheats();
        GameObject panel = cheats.transform.Find("devPanel").gameObject;
        Assert.False(panel.activeSelf);
        // Turning on the HUD's settings toggle shows devPanel. Its slider writes straight to
        // Time.timeScale and shows the value on its handle.
        hud.settingsToggle.isOn = true;
        Assert.True(panel.activeSelf);
        Slider slider = cheats.GetComponentInChildren<Slider>();
        slider.value = 0.5f;
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal("0.5", slider.handleRect.GetComponentInChildren<Text>().text);

        cheats.OpenM3Creator();
        // The rocket box is made from its resource under cell (0, 0) of the editor's field, then
        // initialized before its attribute is set.
        M3Creator.RocketBoxChip rocket = Object.Instantiate(Resources.Load<M3Creator.RocketBoxChip>("M3Creator/RocketBoxChip"), M3Creator.M3CreatorController.Instance.GetField()[0, 0].transform);
        rocket.Initialize();
        rocket.OnAttributeValueChanged(0, "3");
        Assert.Equal(new[] {false, false, true}, rocket.artRoot.imgs.Select(i => i.gameObject.activeSelf)); // power 3: its third picture
    }

    [Fact]
    public void TheLevelJumpLoadsTheChosenLevelWithinTheModesLevels()
    {
        Play(2);
        CheatsLogic cheats = Cheats();
        InputField input = cheats.GetComponentInChildren<InputField>();
        // Writes the text, runs ChangeLevel, waits for the board and checks which level is loaded.
        // A refused jump leaves the previous level loaded.
        void Jump(string text, int expected)
        {
            input.text = text;
            cheats.ChangeLevel();
            Settle();
            Assert.Equal(expected, LevelLoadController.Instance.LoadedLevelNum);
        }
        Jump("x", 2); // not a number
        Jump("1", 1);
        // Level 1 has 10 moves and a 25-chip board.
        Assert.Equal(10, Session.MovesCount);
        Assert.Equal(25, Field.allChips.Count);
        Jump("9", 2); // clamped to the playable levels
        // The saved default level follows the last jump, here the clamped 2.
        Assert.Equal(2, Assets.Scripts.Core.StorageController.Instance.Progress.Match3Level);
        // In Infinity mode a jump to 3 is refused and a jump to 1 loads, which is saved in
        // InfM3Level.
        cheats.ChangeLevelType((int)Match3Type.Infinity);
        Jump("3", 2); // not a tournament level
        Jump("1", 1);
        Assert.Equal(1, Assets.Scripts.Core.StorageController.Instance.Progress.InfM3Level);
        cheats.ChangeLevelType((int)Match3Type.Event);
        Jump("2", 1); // no event with levels
        // Sets the mode back to Default at the end.
        cheats.ChangeLevelType((int)Match3Type.Default);
    }

    [Fact]
    public void CheatBonusesGoOnTheTappedSlotOrOnARandomBerry()
    {
        Play(2);
        CheatsLogic cheats = Cheats();
        Slot slot = Field.GetSlot(2, 2);
        DefaultHandlerVisitor taps = ControlAssistant.Instance.GetCurrentVisitor<DefaultHandlerVisitor>();
        // While the settings are pressed, taps do not reach the board, so no slot gets selected.
        cheats.OnSettingsPressed(true); // the settings take the input
        ControlAssistant.Instance.Tap(slot);
        Assert.Null(taps.GetSelectedSlot());
        cheats.OnSettingsPressed(false);
        ControlAssistant.Instance.Tap(slot);
        Assert.Same(slot, taps.GetSelectedSlot());

        // The bomb goes on the selected slot, takes radius 2 from its argument, and the selection
        // is cleared.
        Bomb bomb = cheats.CheatGenerateBomb(2);
        Assert.Same(bomb, slot.GetChild<Chip>());
        Assert.Equal("Bomb_R2", bomb.name);
        Assert.Null(taps.GetSelectedSlot());
        // With no slot selected, the rocket lands on a random chip. Asked for 3, it has radius 2.
        // The board keeps 25 chips, two of them not berries: the bomb and the rocket.
        BombRocket rocket = cheats.CheatGenerateBombRocket(3);
        Assert.Equal(2, rocket.Radius);
        Assert.Equal(25, Field.allChips.Count);
        Assert.Equal(2, Field.allChips.Count(c => !(c is Berry)));

        Slot from = rocket.parentSlot;
        // The rocket is swapped with the chip below it, or the one above on the bottom row. This
        // sets it off and collects toward the first goal.
        Assert.True(ControlAssistant.Instance.Swap(from, from[from.y > 0 ? Side.Bottom : Side.Top]));
        Assert.Null(rocket.Parent); // the rocket went off
        Assert.True(SessionAssistant.logic.Collecting[0].collected > 0);
        Settle();
    }

    [Fact]
    public void MiniLogicsComeFromTheLevelsMechanicsAndHoldTheWin()
    {
        // Level 1 is plain, so the assistant starts with no mini logics. Initialize then builds
        // them from the hand-made data.
        Recorder recorder = Play(1);
        MiniLogicAssistant mini = MiniLogicAssistant.Instance;
        Assert.Empty(mini.GetMiniLogics()); // a plain level
        FieldDataSO fd = ScriptableObject.CreateInstance<FieldDataSO>();
        ColorBottleElementData bottle = ScriptableObject.CreateInstance<ColorBottleElementData>();
        // The bottle's cell holds its colour id and a capacity of 2.
        bottle.cell = new CellData {cbColorId = "0", cBCapacity = 2};
        TransporterElementData[] belt = {ScriptableObject.CreateInstance<TransporterElementData>(), ScriptableObject.CreateInstance<TransporterElementData>()};
        // Both belt cells share stream 1, with subId 0 and 1, across slots (0, 0) and (1, 0).
        belt[0].cell = new CellData {streamNum = 1};
        belt[1].cell = new CellData {streamNum = 1, subId = 1};
        fd.slots = new[] {new SlotData {elements = {bottle, belt[0]}}, new SlotData {x = 1, elements = {belt[1]}}};
        // The two goals with id 56 need 2 and 1, which the single logic for them sums to 3.
        fd.goals = new[] {new Goal {colorId = 56, count = 2}, new Goal {colorId = 56, count = 1}, new Goal {colorId = 41, count = 1}, new Goal {colorId = 0, count = 5}};
        fd.nutsSettings.count = 1;
        mini.Initialize(fd);

        Assert.Equal(new[] {typeof(ColorBottleMiniLogic), typeof(UmbrellaMiniLogic), typeof(BerryWithStarMiniLogic), typeof(NutsMiniLogic), typeof(TransporterMiniLogic)},
            mini.GetMiniLogics().Select(l => l.GetType()));
        Assert.Equal(3, mini.GetMiniLogic<UmbrellaMiniLogic>().Need); // one logic for both goals
        Chip a = Field.GetSlot(0, 0).GetChild<Chip>(), b = Field.GetSlot(1, 0).GetChild<Chip>();
        // One step of the belt swaps the chips on its two slots.
        mini.ProcessMiniLogic(); // the belt carries its chips on
        Assert.Same(a, Field.GetSlot(1, 0).GetChild<Chip>());
        Assert.Same(b, Field.GetSlot(0, 0).GetChild<Chip>());
        Settle();

        // At least six of the level's first goal are collected, yet the level does not end while a
        // mini logic is still unfinished.
        while (SessionAssistant.logic.Collecting[0].collected < 6)
            Swap(0);
        EngineLoop.Frames(30);
        Assert.Null(recorder.completed); // the goal is met, the mechanics are not
        Assert.True(mini.GetMiniLogic<ColorBottleMiniLogic>().IsComplete); // filled by the matched berries
        // Items fed straight to the logic finish the remaining mini logics, and the win follows
        // within the wait.
        foreach (int id in new[] {56, 56, 56, 45, 6})
            SessionAssistant.logic.Collect(new CollectItemData {id = id});
        Assert.True(EngineLoop.Until(() => recorder.completed != null, 300));
        Assert.True(recorder.completed.isCompleted);
        Assert.Empty(mini.GetMiniLogics()); // cleared with the session
    }
}
