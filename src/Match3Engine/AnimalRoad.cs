namespace Match3Engine
{
    /// <summary>
    /// A piece of the road the animal with the same animId walks.
    /// </summary>
    public class AnimalRoad : Substrate
    {
        public int animId;

        /// <summary>
        /// Sides joined to another piece of the same road (bits as Slot.SideMask).
        /// </summary>
        public int Joins { get; private set; }

        public void UpdateBorders()
        {
            Joins = slot.SideMask((side, next) =>
            {
                AnimalRoad road = next != null ? next.GetSubstrate<AnimalRoad>() : null;
                return road != null && road.animId == animId;
            });
        }
    }
}
