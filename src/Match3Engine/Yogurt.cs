namespace Match3Engine
{
    /// <summary>
    /// A yogurt chip; the yogurt goal counts the ones left on the field.
    /// </summary>
    public class Yogurt : Chip
    {
    }
}
