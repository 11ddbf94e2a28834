using UnityEngine;

/// <summary>
/// The speech bubble of the game window.
/// </summary>
public class UIDialogueBubble : MonoBehaviour
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
