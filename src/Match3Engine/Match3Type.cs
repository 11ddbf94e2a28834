namespace Match3Engine
{
    /// <summary>
    /// The kind of match-3 run: the main level line, a PvP match, an endless tournament level,
    /// a tutorial level or a special-event level.
    /// </summary>
    public enum Match3Type
    {
        Default = 0,
        PVP = 1,
        Infinity = 2,
        FUE = 3,
        Event = 4
    }
}
