using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// An item collected from the board: its goal id, the board object, where it left from and its
    /// mechanic (the chip's MechSetName).
    /// </summary>
    public class CollectItemData
    {
        public int id;
        public string mechSettingsName;
        public Transform item;
        public Vector3 bornPos;
    }
}
