using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// A block chip that takes several hits; its level is the hits it still needs.
    /// </summary>
    public class ColorBlock : Chip
    {
        [SerializeField] private int _level;

        public int GetLevel
        {
            get { return _level; }
        }
    }
}
