namespace M3Tournaments
{
    /// <summary>
    /// A tournament the game server sent, running until its end time (Unix seconds).
    /// </summary>
    public class M3Tournament
    {
        private readonly int _endTime;

        public M3Tournament(M3TournamentDTO dto)
        {
            Id = dto.id;
            _endTime = dto.endTime;
        }

        public string Id { get; private set; }

        public bool IsExpired
        {
            get { return DateTimeUtils.GetCurrentTime() >= _endTime; }
        }
    }
}
