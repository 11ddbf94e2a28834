namespace Match3Engine
{
    /// <summary>
    /// The empty wild chip; a turtle passes over it without clearing it.
    /// </summary>
    public class Empty : Chip
    {
    }
}
