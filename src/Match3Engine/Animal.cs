using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// A chip that walks its road (the pieces with its animId).
    /// </summary>
    public class Animal : Chip
    {
        public int animId;
        [System.NonSerialized] public List<AnimalRoad> road = new List<AnimalRoad>();

        /// <summary>
        /// Orders the road from the animal's cell outwards, the order it walks it.
        /// </summary>
        public void InitializeRoad()
        {
            road.Sort((a, b) => Distance(a).CompareTo(Distance(b)));
        }

        private int Distance(AnimalRoad piece)
        {
            return Mathf.Abs(piece.slot.x - X) + Mathf.Abs(piece.slot.y - Y);
        }
    }
}
