using Match3Engine;
using Match3Engine.Core;

/// <summary>
/// Walls on the sides of a slot: nothing matches, swaps or falls across them.
/// </summary>
public class Wall : Element, IBorder
{
    public bool left;
    public bool right;
    public bool top;
    public bool bottom;

    /// <summary>
    /// The walled sides facing a neighbour (bits as Slot.SideMask); a wall at the edge shows
    /// nothing.
    /// </summary>
    public int VisibleSides { get; private set; }

    public bool Blocks(Side side)
    {
        return side == Side.Left ? left : side == Side.Right ? right : side == Side.Top ? top : side == Side.Bottom && bottom;
    }

    public void RefreshBorders(Match3Field field)
    {
        VisibleSides = ((Slot)Parent).SideMask((side, next) => next != null && Blocks(side));
    }
}
