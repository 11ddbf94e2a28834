using System;
using UnityEngine;
using UnityEngine.UI;

namespace M3Creator
{
    /// <summary>
    /// A piece in the level editor: its attributes as text values (what the level cell stores) and
    /// its pictures, one shown at a time.
    /// </summary>
    public class BaseChip : MonoBehaviour
    {
        [Serializable]
        public class ChipAttribute
        {
            public string attName;
            public string attValue;

            /// <summary>
            /// The value as a number, 0 when it is none.
            /// </summary>
            public int GetIntValue()
            {
                int value;
                int.TryParse(attValue, out value);
                return value;
            }
        }

        public ChipArtRoot artRoot;
        public ChipAttribute[] attributes = new ChipAttribute[0];

        /// <summary>
        /// Placed in a cell: a piece shows its first picture.
        /// </summary>
        public virtual void Initialize()
        {
            ChangeView(artRoot.imgs, x => x == 0);
        }

        public virtual void OnAttributeValueChanged(int attIndex, string value)
        {
            attributes[attIndex].attValue = value;
        }

        /// <summary>
        /// Shows the pictures whose index passes show and hides the others.
        /// </summary>
        public void ChangeView(Image[] imgs, Func<int, bool> show)
        {
            for (int i = 0; i < imgs.Length; i++)
            {
                imgs[i].gameObject.SetActive(show(i));
            }
        }
    }
}
