/// <summary>
/// Weights the level analytics give to what is still missing on a level.
/// </summary>
public static class AnalyticsConstants
{
    /// <summary>
    /// A colour block weighs one per level it still has, as one nut or one ground does.
    /// </summary>
    public static float GetStatsMissingColorBlock(int level)
    {
        return level;
    }
}
