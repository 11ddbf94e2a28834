namespace Match3Engine
{
    /// <summary>
    /// A plain fruit chip; its Id is its colour.
    /// </summary>
    public class Berry : Chip
    {
    }
}
