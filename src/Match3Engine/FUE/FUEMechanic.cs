using System;

namespace Match3Engine.FUE
{
    /// <summary>
    /// The tutorial of a match-3 level; an empty key means none is shown.
    /// </summary>
    [Serializable]
    public class FUEMechanic
    {
        public string key;
        /// <summary>
        /// The tournament tutorial step of each step, by step index; 0 or less for none.
        /// </summary>
        public int[] tournamentSteps;
    }
}
