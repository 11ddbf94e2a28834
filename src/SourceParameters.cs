/// <summary>
/// Where a purchase was made from, passed along with it to the purchase listeners.
/// </summary>
public class SourceParameters
{
    public string sourceId;
    /// <summary>
    /// The purchase counts toward the next level's revenue in the level analytics.
    /// </summary>
    public bool shouldAddToLevelGross;
}
