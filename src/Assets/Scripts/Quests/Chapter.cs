using System.Collections.Generic;

namespace Assets.Scripts.Quests
{
    /// <summary>
    /// A quest chapter: its days in order, played in one location.
    /// </summary>
    public class Chapter
    {
        public List<Day> Days = new List<Day>();

        /// <summary>
        /// Index into Days.
        /// </summary>
        public int CurrentDayId;

        public int LocationIndex;

        public Day GetCurrentDay()
        {
            return Days[CurrentDayId];
        }

        /// <summary>
        /// Moves to the next day; the last day stays current.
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
