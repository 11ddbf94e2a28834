// Stand-in for UnityEngine.UI.ScrollRect (horizontal): content moves inside the viewport; the normalized position is 0
// with the content's left edge at the viewport's (centred pivots, so x = half the overflow) and 1 at its right edge.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }

        private float Overflow
        {
            get { return content.sizeDelta.x - viewport.sizeDelta.x; }
        }

        public float horizontalNormalizedPosition
        {
            get { return Overflow <= 0f ? 0f : 0.5f - content.anchoredPosition.x / Overflow; }
            set
            {
                if (Overflow > 0f) content.anchoredPosition = new Vector2(Overflow * (0.5f - value), content.anchoredPosition.y);
            }
        }
    }
}
