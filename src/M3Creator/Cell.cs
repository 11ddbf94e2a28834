using UnityEngine;

namespace M3Creator
{
    /// <summary>
    /// One cell of the editor's field; the piece placed in it sits under it.
    /// </summary>
    public class Cell : MonoBehaviour
    {
        public BaseChip GetChip()
        {
            return GetComponentInChildren<BaseChip>();
        }
    }
}
