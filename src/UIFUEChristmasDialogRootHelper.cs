/*
 * Holds the three RectTransform anchors that the Christmas tutorial moves its circle mask onto.
 */
using UnityEngine;

public class UIFUEChristmasDialogRootHelper : MonoBehaviour
{
    [Header("FUE")]
    public RectTransform currencyRoot;
    public RectTransform shopPanelRoot;
    public RectTransform playBRoot;
}
