using System;
using System.Collections;
using System.Collections.Generic;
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
        Randomizing.RandomProvider.Current = new Randomizing.RandomProvider(level);
        UnityEngine.Random.InitState(level);
        TestGame.Play(level);
        Assert.True(EngineLoop.Until(() => SessionAssistant.Instance.CanIWait() && !SessionAssistant.Instance.shuffling, 300));
    }

    private static T At<T>(int x, int y) where T : Chip => Field.GetSlot(x, y).GetChild<T>();

    private static int Collected(int id) => SessionAssistant.logic.Collecting.Single(c => c.id == id).collected;

    [Fact]
    public void AlarmClockChargesOneStepPerHitUpToFourThenIsCollected()
    {
        Play(10);
        AlarmClock clock = At<AlarmClock>(0, 0);
        var hammer = new HammerHandlerVisitor();
        clock.Collect(); // not charged: stays
        Assert.Same(clock.parentSlot, clock.GetSlotForBRocket()); // a rocket aims at the clock itself
        Assert.False(clock.destroing || clock.OnDefaultClick(clock.parentSlot));
        Assert.True(clock.OnExplode() && clock.OnMatchNear(1) && clock.OnExplode());
        Assert.False(clock.canCollect || hammer.Used);
        clock.OnClick(hammer); // the fourth step, by the hammer
        Assert.True(clock.canCollect && hammer.Used && !clock.LockSwap && !clock.LockGravity);
        Assert.False(clock.OnExplode()); // no step past 4
        Assert.Null(clock.GetSlotForBRocket()); // charged: below it, and the bottom row has nothing below

        clock.Collect();
        Assert.True(clock.destroing);
        Assert.Equal(1, Collected(58));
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
        EngineLoop.Frames(5);
        Assert.True(umbrella.parentSlot != null && Collected(56) == 0);

        umbrella.OnClick(new HammerHandlerVisitor()); // 1 -> 0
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
        shell.OnMatchNear(0); // same event
        Assert.True(animator.GetBool("tray1"));
        Assert.False(animator.GetBool("tray2"));
        for (int i = 0; i < 7; i++)
        {
            SessionAssistant.Instance.EventCount++;
            shell.OnMatchNear(0);
        }
        Assert.True(animator.GetBool("tray8"));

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
        Assert.True(SessionAssistant.logic.IsFirstMoveMaked);
        Assert.False(turtle.OnMatchNear(1)); // now 2
        Assert.True(turtle.OnMatchNear(2)); // onto (3,1), walled on its right
        Assert.True(EngineLoop.Until(() => !turtle, 60));
        Assert.Equal(1, Collected(52));
    }

    private class Box : SpawnBox
    {
        public int landed = -1, missing = -1;
        public List<Chip> spawned = new List<Chip>();

        protected override Chip GetSpawnChip()
        {
            spawned.Add(GameManager.Match3Module.FieldManager.GetNewElement<Berry>("Berry0", null));
            return spawned.Last();
        }

        protected override void OnSpawnComplete(int spawnedCount, int missingCount, bool destroyChip) => (landed, missing) = (spawnedCount, missingCount);

        public IEnumerator Spawn(int count) => SpawnRoutine(count);
    }

    [Fact]
    public void SpawnBoxFliesNewChipsOntoAllowedSlotsAndReportsLandedAndMissing()
    {
        Play(10);
        Box box = UnityEngine.Object.Instantiate(Resources.Load<Box>("Box"));
        box.spawnStartPoints = new[] {box.transform};
        Chip[] allowed = Field.GetChips<Berry>().Where(b => b.Id != 0).ToArray(); // not its own colour
        int[] slots = allowed.Select(c => c.parentSlot.Id).OrderBy(i => i).ToArray(); // a replaced chip leaves its slot
        float start = Time.time;
        box.StartCoroutine(box.Spawn(30));
        Assert.True(EngineLoop.Until(() => box.landed >= 0, 300));

        Assert.Equal((allowed.Length, 30 - allowed.Length), (box.landed, box.missing));
        Assert.True(Time.time - start >= 0.5f);
        Assert.All(allowed, c => Assert.False(c.gameObject.activeSelf));
        Assert.All(box.spawned, c => Assert.Equal(Vector3.zero, c.transform.localPosition));
        Assert.Equal(slots, box.spawned.Select(c => c.parentSlot.Id).OrderBy(i => i));
    }

    private class Shield : Ability
    {
    }

    [Fact]
    public void AbilityIsDestroyedByAHitOrAClear()
    {
        Play(10);
        Shield Put(int x)
        {
            Shield shield = UnityEngine.Object.Instantiate(Resources.Load<Shield>("Shield"));
            Field.GetSlot(x, 1).Insert(shield);
            Assert.Equal((x, 1), (shield.X, shield.Y));
            return shield;
        }
        Shield hit = Put(0), cleared = Put(1);
        Assert.True(hit.PlayAnimation("Idle"));
        Assert.False(hit.PlayAnimation("Tap", true)); // a queued play reports false
        hit.OnHammerClick(new HammerHandlerVisitor());
        Assert.True(cleared.OnClear());
        EngineLoop.Frame();
        Assert.True(!hit && !cleared);
        Assert.DoesNotContain(Field.GetSlot(0, 1).GetChilds(), e => e is Ability);
        Assert.Throws<NullReferenceException>(() => UnityEngine.Object.Instantiate(Resources.Load<Shield>("Shield")).DestroyAbility()); // no parent
    }

    [Fact]
    public void OctopusChipTakesTheLowestFreeIdInTheEditor()
    {
        TestGame.Start();
        M3CreatorController.Instance.fieldSize = new Vector2Int(99, 1);
        Cell[,] cells = M3CreatorController.Instance.GetField();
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
        Assert.Equal(3, chip.GetStartIndex());
        Put(3, "").FillFromPrevious(null, 3);
        Assert.Equal(5, chip.GetStartIndex());
        for (int x = 4; x < 99; x++)
        {
            Put(x, (x + 1).ToString());
        }
        Assert.Equal(1, chip.GetStartIndex()); // all 99 taken
    }
}
