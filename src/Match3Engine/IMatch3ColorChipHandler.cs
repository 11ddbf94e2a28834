namespace Match3Engine
{
    /// <summary>
    /// Told of each chip collected from the board (EventManager).
    /// </summary>
    public interface IMatch3ColorChipHandler
    {
        void OnColorChipCollect(Chip chip);
    }
}
