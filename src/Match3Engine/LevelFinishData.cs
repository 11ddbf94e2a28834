namespace Match3Engine
{
    /// <summary>
    /// The result of a finished level.
    /// </summary>
    public class LevelFinishData
    {
        public bool win;
        /// <summary>
        /// Coins and keys the level awards.
        /// </summary>
        public int coins;
        public int addKeys;
    }
}
