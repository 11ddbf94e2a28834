using UnityEngine;

public static class RectTransformExtensions
{
    /// <summary>
    /// The width the rect was given (its anchors together, as the scroll's viewport and content are).
    /// </summary>
    public static float Width(this RectTransform rectTransform)
    {
        return rectTransform.sizeDelta.x;
    }
}
