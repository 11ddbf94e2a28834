/*
 * Plays small seeded levels through the running game, hits single special chips by calling their
 * handlers directly and steps frames until the board reacts. Play starts the game, seeds both
 * random sources with the level number, enters the level and waits for it to settle. At and
 * Collected read a slot's chip and a goal's count, and Dispose leaves any open level after each
 * test. The last test uses the level editor instead.
 */
using System;
using System.Linq;
using Core.InputModule.GameHandlers;
using M3Creator;
using Match3Engine;
using Match3Engine.Core;
using UnityEngine;
using Xunit;

/// <summary>The special chips on small levels holding them (Field10-12), entered from the running game.</summary>
public class ChipsTests : IDisposable
{
    /// <summary>
    /// xUnit disposes each test's instance after the test; the check lets tests that never entered
    /// a level, like the editor one, pass through.
    /// </summary>
    public void Dispose()
    {
        if (GameController.HasInstance && GameController.Instance.IsMatch3State)
        {
            SessionAssistant.Instance.EndSession();
            GameController.Instance.ReturnFromMatch3();
        }
    }

    private static Match3Field Field => GameManager.Match3Module.FieldManager.Match3Field;

    private static void Play(int level)
    {
        TestGame.Start();
        // Seeding the game's provider and Unity's Random with the level number makes the board and
        // its refills repeat, which the fixed slot positions and the seeded row in the lock test
        // rely on.
        Randomizing.RandomProvider.Current = new Randomizing.RandomProvider(level);
        UnityEngine.Random.InitState(level);
        TestGame.Play(level);
        // Asserting the result of Until makes a level that has not settled within 300 frames fail
        // here instead of in a later step.
        Assert.True(EngineLoop.Until(() => SessionAssistant.Instance.CanIWait() && !SessionAssistant.Instance.shuffling, 300));
    }

    private static T At<T>(int x, int y) where T : Chip => Field.GetSlot(x, y).GetChild<T>();

    /// <summary>
    /// Single throws unless the level has exactly one goal with this id.
    /// </summary>
    private static int Collected(int id) => SessionAssistant.logic.Collecting.Single(c => c.id == id).collected;

    [Fact]
    public void AlarmClockChargesOneStepPerHitUpToFourThenTheBoardCollectsItWhenItDropsOut()
    {
        Play(10);
        AlarmClock clock = At<AlarmClock>(0, 0), above = At<AlarmClock>(0, 1);
        var hammer = new HammerHandlerVisitor();
        Assert.True(above.OnMatchNear(1) && above.OnMatchNear(1)); // from 2: two matches next to it charge it
        EngineLoop.Frames(10);
        Assert.True(above && above.canCollect); // charged above the bottom row, with the clock below it: it stays
        Assert.Same(clock.parentSlot, clock.GetSlotForBRocket()); // a rocket aims at the clock itself
        Assert.False(clock.destroing || clock.OnDefaultClick(clock.parentSlot));
        Assert.True(clock.OnExplode() && clock.OnMatchNear(1) && clock.OnExplode());
        // Counting the steps: the explode, near match and explode above give three, so the clock
        // is not charged yet and the hammer is still unused.
        Assert.False(clock.canCollect || hammer.Used);
        clock.OnClick(hammer); // the fourth step, by the hammer
        // Once charged, it no longer locks swaps or gravity.
        Assert.True(clock.canCollect && hammer.Used && !clock.LockSwap && !clock.LockGravity);
        Assert.False(clock.OnExplode()); // no step past 4
        Assert.Null(clock.GetSlotForBRocket()); // charged: below it, and the bottom row has nothing below

        Assert.True(EngineLoop.Until(() => Collected(58) == 1, 30)); // at rest on its slot: the board collects it
        Assert.True(!clock);
        // The charged clock from above drops into the freed bottom slot and is collected only
        // there.
        Assert.True(EngineLoop.Until(() => At<AlarmClock>(0, 0) == above, 30)); // it falls into the bottom row
        Assert.True(EngineLoop.Until(() => Collected(58) == 2, 30) && !above); // and drops out there
    }

    [Fact]
    public void UmbrellaLosesALevelPerHitAndIsCollectedAtZero()
    {
        Play(10);
        Umbrella umbrella = At<Umbrella>(2, 0);
        Assert.Contains(umbrella, Field.cachedItems);
        Assert.False(umbrella.OnMatchNear(0) || umbrella.OnDefaultClick(umbrella.parentSlot)); // not its colour (5); a tap is no move
        Assert.True(umbrella.OnExplode()); // 2 -> 1
        Assert.False(umbrella.OnMatch()); // ignored while the level changes
        // Five frames later it is still on its slot and uncollected: level 1 remains.
        EngineLoop.Frames(5);
        Assert.True(umbrella.parentSlot != null && Collected(56) == 0);

        umbrella.OnClick(new HammerHandlerVisitor()); // 1 -> 0
        // The last level goes on the hammer hit itself: the count rises with no frame stepped, and
        // the umbrella leaves its slot and the field's cache.
        Assert.Equal(1, Collected(56));
        Assert.Null(umbrella.Parent);
        Assert.DoesNotContain(umbrella, Field.cachedItems);
    }

    [Fact]
    public void ToasterPlaysOnceThenIsCollected()
    {
        Play(10);
        Toaster toaster = At<Toaster>(4, 0);
        Assert.True(toaster.OnExplode() && toaster.OnMatchNear(0));
        // The two hits start one animation, counted on the session's animate counter; three frames
        // later it has ended, the counter is back to 0 and the toaster is collected and destroyed.
        Assert.Equal(1, SessionAssistant.Instance.animate);
        Assert.Equal("Toaster3", toaster.AnimationName);
        EngineLoop.Frames(3);
        Assert.Equal(1, Collected(66));
        Assert.Equal(0, SessionAssistant.Instance.animate);
        Assert.True(!toaster);
    }

    [Fact]
    public void OctopusLosesPowerPerHitAndAllWithItsIdGoAtZero()
    {
        Play(10);
        Octopus a = At<Octopus>(1, 2), other = At<Octopus>(2, 2), b = At<Octopus>(3, 2);
        Assert.True(a.OnExplode());
        // Power goes from 2 to 1 on the first hit; b at (3,2) still shows 2 after it goes, so
        // being removed along with a costs it no power.
        Assert.Equal(1, a.Power);
        Assert.True(a.OnMatchNear(0));
        Assert.Null(b.Parent); // same id: gone with it
        Assert.Equal(2, b.Power);
        Assert.Same(other, At<Octopus>(2, 2));
        Assert.False(a.OnExplode()); // no power left: not absorbed
    }

    [Fact]
    public void GlassShellTakesEightHitsOnePerEventThenExplodesTheBoard()
    {
        Play(11);
        GlassShell shell = At<GlassShell>(0, 0);
        Assert.All(Field.allSlots.Where(s => s.x < 3 && s.y < 3), s => Assert.Same(shell, s.GetChild<Chip>())); // all 9 linked
        Animator animator = shell.GetComponentInChildren<Animator>();
        shell.OnExplode();
        // Two hits in one event count once: only tray1 is set.
        shell.OnMatchNear(0); // same event
        Assert.True(animator.GetBool("tray1"));
        Assert.False(animator.GetBool("tray2"));
        // Each EventCount bump opens a new event, so seven more hits take the count from 1 to 8.
        for (int i = 0; i < 7; i++)
        {
            SessionAssistant.Instance.EventCount++;
            shell.OnMatchNear(0);
        }
        Assert.True(animator.GetBool("tray8"));

        // Example: slot (4,2) gives max(4, 2) - 1 = 3; slots inside the shell give 0 or less.
        int Ring(Slot s) => Math.Max(s.x, s.y) - 1; // from the shell's centre (1,1)
        // At the moment a ring-3 slot is first empty, every ring-2 slot must already be empty.
        Assert.True(EngineLoop.Until(() => Field.allSlots.Any(s => Ring(s) == 3 && !s.GetChild<Chip>()), 300));
        Assert.All(Field.allSlots.Where(s => Ring(s) == 2), s => Assert.Null(s.GetChild<Chip>())); // ring by ring, outward
        Assert.True(EngineLoop.Until(() => !shell, 300));
        Assert.True(Collected(0) >= 3); // every slot exploded
        Assert.True(EngineLoop.Until(() => Field.allSlots.All(s => s.GetChild<Chip>()), 300)); // refilled, unlinked
    }

    [Fact]
    public void TurtleMovesOnAMatchOfItsColourAndGoesAtAWall()
    {
        Play(12);
        Turtle turtle = At<Turtle>(1, 1);
        Assert.False(turtle.OnMatchNear(2)); // its colour is 1 first
        Assert.True(turtle.OnMatchNear(1));
        Assert.True(EngineLoop.Until(() => At<Turtle>(2, 1) == turtle, 60));
        // The turtle's step counts as the level's first move.
        Assert.True(SessionAssistant.logic.IsFirstMoveMaked);
        Assert.False(turtle.OnMatchNear(1)); // now 2
        Assert.True(turtle.OnMatchNear(2)); // onto (3,1), walled on its right
        Assert.True(EngineLoop.Until(() => !turtle, 60));
        Assert.Equal(1, Collected(52));
    }

    [Fact]
    public void AFruitBoxFromItsCellFliesBerriesOfItsColourOntoTheBoardOnceAndGoes()
    {
        Play(14);
        FruitBox box = At<FruitBox>(2, 2);
        // Counts colour-0 berries on the board plus those already collected, so a berry matched
        // away during the wait still counts.
        int Zeros() => Field.GetChips<Berry>().Count(b => b.Id == 0) + Collected(0);
        int before = Zeros();
        float start = Time.time;
        Assert.True(box.OnMatchNear(1));
        Assert.False(box.OnExplode()); // opened once
        Assert.True(EngineLoop.Until(() => !box, 300));
        // Opening takes at least half a second of game time.
        Assert.True(Time.time - start >= 0.5f);
        Assert.Equal(before + 3, Zeros()); // three berries of other colours replaced
    }

    [Fact]
    public void ALockFromItsCellHoldsItsSlotUntilAHammerHitOrAMatchThroughIt()
    {
        Play(14);
        // (4,0) is freed by the hammer, (0,0) by a match that runs through it.
        Slot hit = Field.GetSlot(4, 0), matched = Field.GetSlot(0, 0);
        LockAbility held = hit.GetChildFromList<LockAbility>();
        Chip chip = matched.GetChild<Chip>();
        Assert.Same(hit, held.GetSlot());
        Assert.True(hit.LockSwap && matched.LockSwap);
        new HammerHandlerVisitor().OnSlotClick(hit);
        Assert.True(ControlAssistant.Instance.Swap(Field.GetSlot(2, 1), Field.GetSlot(2, 0))); // the seeded bottom row 1 1 0 becomes 1 1 1
        // A single frame resolves the match and both locks.
        EngineLoop.Frame();
        Assert.True(!held && !hit.LockSwap && !matched.LockSwap);
        Assert.Null(matched.GetChildFromList<Ability>());
        Assert.True(hit.GetChild<Chip>() && chip == matched.GetChild<Chip>() && !chip.destroing); // the hits took the locks, not the chips
    }

    [Fact]
    public void OctopusChipTakesTheLowestFreeIdInTheEditor()
    {
        TestGame.Start();
        M3CreatorController.Instance.fieldSize = new Vector2Int(99, 1);
        Cell[,] cells = M3CreatorController.Instance.GetField();
        // Instantiates the editor prefab into cell x, initializes it and sets attribute 0 to the
        // id text (empty for none).
        OctopusChip Put(int x, string id)
        {
            OctopusChip chip = UnityEngine.Object.Instantiate(Resources.Load<OctopusChip>("M3Creator/OctopusChip"), cells[x, 0].transform);
            chip.Initialize();
            chip.OnAttributeValueChanged(0, id);
            return chip;
        }
        Put(0, "1");
        Put(1, "2");
        OctopusChip chip = Put(2, "4");
        // Ids 1, 2 and 4 are taken, so the lowest free one is 3.
        Assert.Equal(3, chip.GetStartIndex());
        Put(3, "").FillFromPrevious(null, 3);
        // The empty chip filled from 3 takes that id, leaving 1 to 4 taken and 5 as the lowest
        // free.
        Assert.Equal(5, chip.GetStartIndex());
        for (int x = 4; x < 99; x++)
        {
            // Cells 4 to 98 take ids 5 to 99, so every id from 1 to 99 is used.
            Put(x, (x + 1).ToString());
        }
        Assert.Equal(1, chip.GetStartIndex()); // all 99 taken
    }
}
