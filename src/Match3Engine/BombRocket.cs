using System.Collections.Generic;

namespace Match3Engine
{
    /// <summary>
    /// A rocket bomb that flies to a target slot; the slots rockets have claimed are shared so that
    /// no two aim at one slot.
    /// </summary>
    public class BombRocket : Chip
    {
        public static readonly List<Slot> unavailableTargetSlots = new List<Slot>();
    }
}
