using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A UI element showing something the player unlocks (its Origin), with its picture.
/// </summary>
public class UILockedObject : MonoBehaviour
{
    public Image PhotoImage;

    public BaseLockedObject Origin { get; set; }

    public T CastOrigin<T>() where T : BaseLockedObject
    {
        return Origin as T;
    }

    /// <summary>
    /// Forgets the origin and picture, for reuse.
    /// </summary>
    public virtual void Reset()
    {
        Origin = null;
        PhotoImage.sprite = null;
    }
}
