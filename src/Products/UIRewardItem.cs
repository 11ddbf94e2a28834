using UnityEngine;
using UnityEngine.UI;

namespace Products
{
    /// <summary>
    /// The look of a reward: its icon and its amount text.
    /// </summary>
    public class UIRewardItem : MonoBehaviour
    {
        public Image icon;
        public GameObject textElement;

        public void SetIcon(Sprite sprite)
        {
            icon.sprite = sprite;
        }
    }
}
