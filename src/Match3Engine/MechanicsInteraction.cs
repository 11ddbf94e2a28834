using System;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// Which chips stop which mechanics, by chip id.
    /// </summary>
    public class MechanicsInteraction : ScriptableObject
    {
        /// <summary>
        /// Chips a turtle cannot push through.
        /// </summary>
        public int[] turtleBlockedChips = new int[0];

        public bool IsElementBlocked(int id, int[] blockedChips)
        {
            return Array.IndexOf(blockedChips, id) >= 0;
        }
    }
}
