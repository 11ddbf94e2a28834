namespace Match3Engine
{
    /// <summary>
    /// Progress of one goal: need items of id, collected so far (collectedNow: in this level run).
    /// </summary>
    public class CollectingProgressData
    {
        public int id;
        public int need;
        public int collected;
        public int collectedNow;
        public int priority;
    }
}
