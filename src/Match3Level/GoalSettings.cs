using System;

namespace Match3Level
{
    /// <summary>
    /// A goal not tied to a colour (such as the lizards): how many, and its list priority.
    /// </summary>
    [Serializable]
    public class GoalSettings
    {
        public int count;
        public int goalPriority;

        public bool IsGoalActive()
        {
            return count > 0;
        }
    }
}
