using System;
using UnityEngine;

namespace Match3Level
{
    /// <summary>
    /// The board of a level: size, slots ordered x-outer then y-inner, fruit chances, goals and the
    /// goals of the mechanics not tied to a colour.
    /// </summary>
    public class FieldDataSO : ScriptableObject
    {
        [Serializable]
        public class Fruit
        {
            /// <summary>
            /// Zero-based colour id.
            /// </summary>
            public int num;
            public int probability;
        }

        public int width;
        public int height;
        public SlotData[] slots = new SlotData[0];
        public Fruit[] fruits = new Fruit[0];
        public Goal[] goals = new Goal[0];
        public GoalSettings lizardSettings = new GoalSettings();
        public GoalSettings nutsSettings = new GoalSettings();
        public GoalSettings butterflySettings = new GoalSettings();
        public GoalSettings lifebuoySettings = new GoalSettings();
        /// <summary>
        /// The level number the board was loaded for.
        /// </summary>
        public int LevelId;

        public int LevelNumber
        {
            get { return LevelId; }
        }
    }
}
