using System;
using UnityEngine;

namespace Match3Level
{
    /// <summary>
    /// The board of a level: size, slots ordered x-outer then y-inner, fruit chances and goals.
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

        /// <summary>
        /// The number of the level the board belongs to (set when it is loaded).
        /// </summary>
        public int LevelNumber;
        public int width;
        public int height;
        public SlotData[] slots = new SlotData[0];
        public Fruit[] fruits = new Fruit[0];
        public Goal[] goals = new Goal[0];
        public GoalSettings lizardSettings = new GoalSettings();
    }
}
