using UnityEngine;
using UnityEngine.UI;

namespace Products
{
    /// <summary>
    /// The view of a reward on a source's prefab.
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
