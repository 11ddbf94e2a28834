using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A dialog: Open shows it and plays its open animation, Close plays the close animation and then hides it.
/// OnWindowClose is raised when closing starts, OnWindowClosed once it is hidden.
/// </summary>
public class BaseDialog : MonoBehaviour
{
    public UnityEvent OnWindowClose = new UnityEvent();
    public UnityEvent OnWindowClosed = new UnityEvent();

    [SerializeField] protected Animation dialogAnimation;
    [SerializeField] protected string _openAnimationName = "Open";
    [SerializeField] protected string _closeAnimationName = "Close";

    public bool IsOpened { get; private set; }

    public void Open(params object[] param)
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        IsOpened = true;
        if (dialogAnimation)
        {
            dialogAnimation.Play(_openAnimationName);
        }
        OnOpen(param);
    }

    protected virtual void OnOpen(params object[] param)
    {
    }

    public virtual void Close()
    {
        if (!IsOpened)
        {
            return;
        }
        IsOpened = false;
        OnWindowClose.Invoke();
        if (dialogAnimation && gameObject.activeInHierarchy)
        {
            dialogAnimation.Play(_closeAnimationName);
            StartCoroutine(CloseAfterAnimation());
        }
        else
        {
            CloseImmideatly();
        }
    }

    private IEnumerator CloseAfterAnimation()
    {
        while (dialogAnimation.isPlaying)
        {
            yield return null;
        }
        CloseImmideatly();
    }

    /// <summary>
    /// Hides the dialog at once, without the close animation.
    /// </summary>
    public void CloseImmideatly()
    {
        IsOpened = false;
        gameObject.SetActive(false);
        OnWindowClosed.Invoke();
    }

    /// <summary>
    /// UI events reach the dialog while it is open.
    /// </summary>
    public virtual void ReceiveUIEvents(UIEventsArgs args)
    {
    }
}
