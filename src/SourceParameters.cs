/// <summary>
/// Where a purchase was made from, passed along with it to the purchase listeners: the kind of source, the
/// source and the item bought.
/// </summary>
public class SourceParameters
{
    public string sourceTypeId;
    public string sourceId;
    public string itemId;
    /// <summary>
    /// The purchase counts toward the next level's revenue in the level analytics.
    /// </summary>
    public bool shouldAddToLevelGross;
}
