using System;
using Match3Engine;
using UnityEngine;

/// <summary>
/// The board's outline around a slot: the sides facing the edge or a hole.
/// </summary>
public class FieldBorder : MonoBehaviour
{
    [NonSerialized] public Slot slot;

    /// <summary>
    /// Open sides (bits as Slot.SideMask).
    /// </summary>
    public int Sides { get; private set; }

    /// <summary>
    /// Gravity never takes chips from beyond the outline, with or without
    /// needWallCalculateGravity, since there is no slot there.
    /// </summary>
    public void RefreshBorders(Match3Field field, bool needWallCalculateGravity = false)
    {
        Sides = slot.SideMask((side, next) => next == null);
    }
}
