using System.Collections;
using UnityEngine;

/// <summary>
/// A window of the main UI: opens and closes with its animation and hears the UI events while active.
/// </summary>
public class UIBaseWindow : MonoBehaviour
{
    [SerializeField] protected Animation windowAnimation;
    [SerializeField] protected string openAnimationName = "Open";
    [SerializeField] protected string closeAnimationName = "Close";

    public virtual void OpenWindow()
    {
        gameObject.SetActive(true);
        if (windowAnimation)
        {
            windowAnimation.Play(openAnimationName);
        }
    }

    /// <summary>
    /// Animated, the window hides once its close animation ends.
    /// </summary>
    public virtual void CloseWindow(bool animated)
    {
        if (!animated || !windowAnimation || !gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            return;
        }
        windowAnimation.Play(closeAnimationName);
        StartCoroutine(HideAfterAnimation());
    }

    private IEnumerator HideAfterAnimation()
    {
        while (IsWindowPlayAnim())
        {
            yield return null;
        }
        gameObject.SetActive(false);
    }

    public bool IsWindowVisible()
    {
        return gameObject.activeInHierarchy;
    }

    public bool IsWindowPlayAnim()
    {
        return windowAnimation && windowAnimation.isPlaying;
    }

    public virtual void ReceiveUIEvents(UIEventsArgs args)
    {
    }
}
