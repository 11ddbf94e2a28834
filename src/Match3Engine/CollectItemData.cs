using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// An item collected from the board: its goal id, the board object and where it left from.
    /// </summary>
    public class CollectItemData
    {
        public int id;
        public Transform item;
        public Vector3 bornPos;
    }
}
