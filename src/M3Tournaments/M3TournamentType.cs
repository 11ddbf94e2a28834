namespace M3Tournaments
{
    /// <summary>
    /// The kind of a match-3 tournament: the endless tournament levels (Match3Type.Infinity).
    /// </summary>
    public enum M3TournamentType
    {
        Infinity
    }
}
