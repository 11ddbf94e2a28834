namespace M3Tournaments
{
    /// <summary>
    /// A match-3 tournament as the game server sends it.
    /// </summary>
    public class M3TournamentDTO
    {
        public string id;
        public M3TournamentType type;
        /// <summary>Unix seconds.</summary>
        public int endTime;
    }
}
