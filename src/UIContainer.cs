using UnityEngine;

/// <summary>
/// A list of UI elements made from a template under a root, one for each data item, known by the
/// item's key.
/// </summary>
public abstract class UIContainer<TElement, TData> : MonoBehaviour where TElement : Component
{
    [SerializeField] protected TElement elementTemplate;
    [SerializeField] protected Transform elementsRoot;

    protected abstract string GetKey(TData origin);
}
