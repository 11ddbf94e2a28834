using System.Collections.Generic;
using Match3Engine;
using UnityEngine;

/// <summary>
/// Carries out board changes: the player's swaps, matches (with the bonus chips they make) and
/// the shuffle's exchanges. Animations have no visible effect here, so each change completes at
/// once.
/// </summary>
public class AnimationAssistant : MonoSingleton<AnimationAssistant>
{
    public bool swaping;

    /// <summary>
    /// Clears the matched chips, tells the chips next to them, and puts the bonus at (x, y):
    /// type 0 or a square gives a Bomb, a higher type a Rainbow, -1 nothing.
    /// </summary>
    public void OnMatch(List<Chip> chips, int bonusType, int x, int y, bool square = false)
    {
        SessionAssistant session = SessionAssistant.Instance;
        session.Matching(1);
        List<Slot> slots = new List<Slot>();
        int id = -1;
        foreach (Chip chip in chips)
        {
            Slot slot = chip != null ? chip.parentSlot : null;
            if (slot != null && !slots.Contains(slot))
            {
                slots.Add(slot);
                id = chip.Id;
            }
        }
        List<Slot> near = new List<Slot>();
        foreach (Slot slot in slots)
        {
            slot.OnMatch();
            foreach (Side side in Match3Engine.Utils.Straight)
            {
                Slot next = slot[side];
                if (next != null && !slots.Contains(next) && !near.Contains(next) && !slot.GetWall(side))
                {
                    near.Add(next);
                }
            }
        }
        foreach (Slot slot in near)
        {
            Chip chip = slot.GetChild<Chip>();
            if (chip != null)
            {
                chip.OnMatchNear(id);
            }
        }
        Slot target = bonusType >= 0 && slots.Count > 0 ? slots[0].Field.GetSlot(x, y) : null;
        if (target != null && target.GetChild<Chip>() == null)
        {
            FieldManager fieldManager = GameManager.Match3Module.FieldManager;
            if (square || bonusType == 0)
            {
                fieldManager.GetNewElement<Bomb>("Bomb", target);
            }
            else
            {
                fieldManager.GetNewElement<Rainbow>("Rainbow", target);
            }
        }
        session.Matching(-1);
    }

    public void SwapTwoItemNowForShuffle(Berry a, Berry b)
    {
        if (a != b)
        {
            Exchange(a, b);
        }
    }

    /// <summary>
    /// The player's swap of two neighbouring slots on a settled board. It counts as a move when
    /// it makes a match or sets off a bonus chip; otherwise the chips go back and false is
    /// returned.
    /// </summary>
    public bool Swap(Slot from, Slot to)
    {
        SessionAssistant session = SessionAssistant.Instance;
        Side side = SideOf(from, to);
        Chip a = from.GetChild<Chip>();
        Chip b = to.GetChild<Chip>();
        if (swaping || side == Side.Null || !session.isPlaying || session.shuffling || session.MovesCount <= 0
            || !session.CanIWait() || !CanSwap(from, a) || !CanSwap(to, b) || from.GetWall(side))
        {
            return false;
        }
        swaping = true;
        session.StopHintsAnim();
        Exchange(a, b);
        b.movementID = session.GetMovementID();
        a.movementID = session.GetMovementID();
        bool made = Activate(a, b) || Activate(b, a);
        if (!made)
        {
            Match3Field field = from.Field;
            SessionAssistant.Solution solution = to.MatchAnaliz(field);
            made = solution != null || from.MatchAnaliz(field) != null;
            if (solution != null)
            {
                session.MatchSolution(solution);
            }
            solution = from.MatchAnaliz(field);
            if (solution != null)
            {
                session.MatchSolution(solution);
            }
        }
        if (made)
        {
            session.MovesCount--;
            LevelLoadController.Instance.HUDGetter.SetMovesCount(session.MovesCount);
        }
        else
        {
            Exchange(a, b);
        }
        swaping = false;
        return made;
    }

    private static bool CanSwap(Slot slot, Chip chip)
    {
        return chip != null && chip.CanInteract() && !chip.LockSwap && !slot.locked && !slot.LockSwap;
    }

    private static Side SideOf(Slot from, Slot to)
    {
        foreach (Side side in Match3Engine.Utils.Straight)
        {
            if (from[side] == to)
            {
                return side;
            }
        }
        return Side.Null;
    }

    /// <summary>
    /// A swapped bomb or bomb rocket explodes; a swapped rainbow clears the other chip's colour (everything for
    /// two rainbows).
    /// </summary>
    private static bool Activate(Chip chip, Chip other)
    {
        if (chip is Bomb || chip is BombRocket)
        {
            return chip.OnExplode();
        }
        Rainbow rainbow = chip as Rainbow;
        if (rainbow != null)
        {
            rainbow.Activate(other is Rainbow ? -1 : other.Id);
            return true;
        }
        return false;
    }

    private static void Exchange(Chip a, Chip b)
    {
        Slot slotA = a.parentSlot;
        Slot slotB = b.parentSlot;
        slotA.Insert(b);
        slotB.Insert(a);
    }
}
