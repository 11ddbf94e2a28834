using Match3Engine.Core;

namespace Match3Engine
{
    /// <summary>
    /// Water over a slot: no chip can stand in it.
    /// </summary>
    public class Water : Element, IBorder
    {
        /// <summary>
        /// Sides where the water meets land or the edge (bits as Slot.SideMask).
        /// </summary>
        public int Shore { get; private set; }

        public void RefreshBorders(Match3Field field)
        {
            Shore = ((Slot)Parent).SideMask((side, next) => next == null || next.GetChildFromList<Water>() == null);
        }

        public void InitializeAfterFieldGeneration()
        {
            ((Slot)Parent).locked = true;
        }
    }
}
