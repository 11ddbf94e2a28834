using System;
using System.Collections.Generic;

namespace Assets.Scripts.Quests
{
    /// <summary>
    /// A chapter of the story: a location and its days, played one day after another.
    /// </summary>
    [Serializable]
    public class Chapter
    {
        public string Id;

        public int LocationIndex;

        public List<Day> Days = new List<Day>();

        /// <summary>
        /// Index of the current day in Days.
        /// </summary>
        public int CurrentDayId { get; set; }

        public Day GetCurrentDay()
        {
            return Days[Math.Min(CurrentDayId, Days.Count - 1)];
        }

        /// <summary>
        /// The last day stays current.
        /// </summary>
        public void NextDay()
        {
            if (CurrentDayId < Days.Count - 1)
            {
                CurrentDayId++;
            }
        }
    }
}
