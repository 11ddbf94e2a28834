using System;

namespace Match3Level
{
    /// <summary>
    /// Collect count chips of colorId; higher goalPriority is listed first.
    /// </summary>
    [Serializable]
    public class Goal
    {
        public int colorId;
        public int count;
        public int goalPriority;
    }
}
