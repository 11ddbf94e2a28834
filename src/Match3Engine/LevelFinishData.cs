namespace Match3Engine
{
    /// <summary>
    /// The result of a finished level.
    /// </summary>
    public class LevelFinishData
    {
        public bool win;
    }
}
