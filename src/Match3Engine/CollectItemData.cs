using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// An item collected from the board: its goal id, the board object, where it left from and its
    /// mechanic.
    /// </summary>
    public class CollectItemData
    {
        public int id;
        public Transform item;
        public Vector3 bornPos;
        /// <summary>
        /// The mechanic whose art flies to the goal (the chip's MechSetName); the mini logics tell
        /// their own items by it.
        /// </summary>
        public string mechSettingsName;
        /// <summary>
        /// Set when the item goes without the flight to its goal.
        /// </summary>
        public bool simple;
        public string onCollectSound;
    }
}
