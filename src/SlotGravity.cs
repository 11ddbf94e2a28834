using Match3Engine;
using Match3Engine.Features;
using UnityEngine;

/// <summary>
/// Feeds its slot: an empty slot takes the chip of the slot behind it against gravity (or the
/// partner portal's slot), and, when nothing can come from there, slides one in diagonally from
/// a side that is not blocked.
/// </summary>
public class SlotGravity : MonoBehaviour
{
    private Slot _slot;
    private bool _blockLeft;
    private bool _blockRight;
    private Slot _source;
    private Slot _left;
    private Slot _right;

    public Slot Slot
    {
        get { return _slot; }
    }

    public void Initialize(Slot slot, bool blockLeftSideGravity, bool blockRightSideGravity)
    {
        _slot = slot;
        _blockLeft = blockLeftSideGravity;
        _blockRight = blockRightSideGravity;
    }

    /// <summary>
    /// Finds the feeding slots once every element is on the board; walls and portals are looked
    /// at only when the board has them, and water slots take no chips.
    /// </summary>
    public void InitAfterFieldGeneration(bool hasWaters, bool hasPortals, bool hasWalls)
    {
        if (hasWaters && _slot.GetChildFromList<Water>() != null)
        {
            _slot.locked = true;
        }
        int[] d = Match3Engine.Utils.DirMap[(int)_slot.gravitySide];
        Match3Field field = _slot.Field;
        Portal portal = hasPortals ? _slot.GetSubstrate<Portal>() : null;
        if (portal != null && portal.Source != null)
        {
            _source = portal.Source;
        }
        else if (!(hasWalls && _slot.GetWall(Match3Engine.Utils.Opposite(_slot.gravitySide))))
        {
            _source = field.GetSlot(_slot.x - d[0], _slot.y - d[1]);
        }
        // The two cells beside the source, across the gravity line.
        _left = _blockLeft ? null : field.GetSlot(_slot.x - d[0] + d[1], _slot.y - d[1] - d[0]);
        _right = _blockRight ? null : field.GetSlot(_slot.x - d[0] - d[1], _slot.y - d[1] + d[0]);
    }

    /// <summary>
    /// Moves one chip into the empty slot; true when a chip moved.
    /// </summary>
    public bool Step()
    {
        if (_slot.locked || _slot.waitChip || _slot.GetChild<Chip>() != null)
        {
            return false;
        }
        Chip chip = Movable(_source);
        if (chip == null && (_source == null || _source.locked || _source.GetChildFromList<Chip>() != null))
        {
            chip = Movable(Resting(_left)) ?? Movable(Resting(_right));
        }
        if (chip == null)
        {
            return false;
        }
        _slot.Insert(chip);
        chip.falling = true;
        chip.movementID = SessionAssistant.Instance.GetMovementID();
        return true;
    }

    /// <summary>
    /// The side slot, when its chip cannot fall on its own (the slot it falls to is full or
    /// missing).
    /// </summary>
    private static Slot Resting(Slot slot)
    {
        if (slot == null)
        {
            return null;
        }
        Slot below = slot[slot.gravitySide];
        return below == null || below.locked || below.GetChild<Chip>() != null ? slot : null;
    }

    private static Chip Movable(Slot slot)
    {
        Chip chip = slot != null && !slot.locked ? slot.GetChildFromList<Chip>() : null;
        if (chip == null || chip.destroing || chip.matching || chip.LockGravity || !chip.gameObject.activeSelf)
        {
            return null;
        }
        GravityFeature feature = chip.GetComponent<GravityFeature>();
        return feature == null || feature.IsActive ? chip : null;
    }
}
