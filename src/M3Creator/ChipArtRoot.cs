using UnityEngine;
using UnityEngine.UI;

namespace M3Creator
{
    /// <summary>
    /// The pictures of an editor piece (one per level or power).
    /// </summary>
    public class ChipArtRoot : MonoBehaviour
    {
        public Image[] imgs = new Image[0];
    }
}
