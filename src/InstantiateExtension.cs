/*
 * Clones a component's GameObject, activates it, and places it either next to the original or
 * under a given parent. Each overload copies transform values and sets sibling order in its own
 * way; the RectTransform overload restores anchors and size after reparenting.
 */
using UnityEngine;

public static class InstantiateExtension
{
    /// <summary>
    /// The clone gets the original's parent, world position and rotation, and local scale, and is
    /// moved to the first sibling slot.
    /// </summary>
    public static T InstantiateClone<T>(this Object component, T item) where T : Component
    {
        var newItem = Object.Instantiate(item);
        newItem.transform.SetParent(item.transform.parent);
        newItem.gameObject.SetActive(true);
        newItem.transform.position = item.transform.position;
        newItem.transform.rotation = item.transform.rotation;
        newItem.transform.localScale = item.transform.localScale;
        newItem.transform.SetAsFirstSibling();
        return newItem;
    }

    public static T InstantiateClone<T>(this Object component, T item, Transform parent, 
                                        Sibling sibling = Sibling.SetAsLastSibling) where T : Component
    {
        var newItem = Object.Instantiate(item);
        newItem.transform.SetParent(parent);
        newItem.gameObject.SetActive(true);
        // The clone is placed at the parent's world position, not at the original item's position.
        newItem.transform.position = parent.transform.position;
        newItem.transform.rotation = item.transform.rotation;
        newItem.transform.localScale = item.transform.localScale;
        // Sibling values other than these two leave the clone where SetParent placed it.
        switch (sibling)
        {
            case Sibling.SetAsFirstSibling:
                newItem.transform.SetAsFirstSibling();
                break;
            case Sibling.SetAsLastSibling:
                newItem.transform.SetAsLastSibling();
                break;
        }

        return newItem;
    }

    /// <summary>
    /// Same as the first overload, with the sibling order chosen by the caller.
    /// </summary>
    public static T InstantiateClone<T>(this Object component, T item, Sibling sibling) where T : Component
    {
        var newItem = Object.Instantiate(item);
        newItem.transform.SetParent(item.transform.parent);
        newItem.gameObject.SetActive(true);
        newItem.transform.position = item.transform.position;
        newItem.transform.rotation = item.transform.rotation;
        newItem.transform.localScale = item.transform.localScale;
        switch (sibling)
        {
            case Sibling.SetAsFirstSibling:
                newItem.transform.SetAsFirstSibling();
                break;
            case Sibling.SetAsLastSibling:
                newItem.transform.SetAsLastSibling();
                break;
        }

        return newItem;
    }

    public static T InstantiateClone<T>(this Object component, T item, RectTransform parent, 
                                        Sibling sibling = Sibling.SetAsLastSibling, bool active = true) where T : Component
    {
        // Requires item to use a RectTransform; the layout values are read before cloning.
        RectTransform itemRT = (item.transform as RectTransform);
        Vector3 position = itemRT.anchoredPosition;
        Vector2 anchorMin = itemRT.anchorMin;
        Vector2 anchorMax = itemRT.anchorMax;
        Vector3 localScale = itemRT.localScale;
        Vector2 sizeDelta = itemRT.sizeDelta;

        T newItem = Object.Instantiate(item);
        RectTransform newItemRT = (newItem.transform as RectTransform);
        // SetParent keeps the world position and so changes local layout values; the saved values
        // are re-applied afterwards to restore the original anchors, position, scale and size.
        newItemRT.SetParent(parent);
        newItemRT.gameObject.SetActive(active);
        newItemRT.anchoredPosition = position;

        newItemRT.anchorMin = anchorMin;
        newItemRT.anchorMax = anchorMax;
        newItemRT.localScale = localScale;
        newItemRT.sizeDelta = sizeDelta;

        // Any value other than SetAsFirstSibling moves the clone to the last slot.
        if (sibling == Sibling.SetAsFirstSibling)
        {
            newItemRT.SetAsFirstSibling();
        }
        else
        {
            newItemRT.SetAsLastSibling();
        }

        return newItem;
    }
}
