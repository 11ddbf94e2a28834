namespace Match3Engine
{
    /// <summary>
    /// Told of each chip collected from the board (a matched chip, an umbrella) through the
    /// EventManager.
    /// </summary>
    public interface IMatch3ColorChipHandler
    {
        void OnColorChipCollect(Chip chip);
    }
}
