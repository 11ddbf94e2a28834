namespace Match3Engine
{
    /// <summary>
    /// A chip with power that hits take away.
    /// </summary>
    public interface IPower
    {
    }

    /// <summary>
    /// An item that leaves the board for its goal once it is ready.
    /// </summary>
    public interface ICollectableItem
    {
        /// <summary>
        /// Leaves the board for its goal if it is ready and at rest; otherwise nothing happens.
        /// </summary>
        void Collect();
    }

    /// <summary>
    /// Names the slot a bomb rocket should aim at for the chip.
    /// </summary>
    public interface ITargetAnalyzer
    {
        Slot GetSlotForBRocket();
    }

    /// <summary>
    /// A chip that drops out of the board, so a rocket aims below it.
    /// </summary>
    public interface IDropOutTargetAnalyzer
    {
    }
}
