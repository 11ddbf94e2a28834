namespace Match3Engine
{
    /// <summary>
    /// Told when a coloured chip (an umbrella) is collected.
    /// </summary>
    public interface IMatch3ColorChipHandler
    {
        void OnColorChipCollect(Chip chip);
    }
}
