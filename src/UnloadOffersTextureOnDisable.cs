/*
 * Unloads the image's sprite texture when the object is disabled, unless one of the listed dialogs
 * was queued at the moment the object was enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnloadOffersTextureOnDisable : MonoBehaviour
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private string[] dialogsInQueue;

    private bool _canUnloadTexture;

    private void OnEnable()
    {
        // The check runs only here, so a dialog queued after enabling does not stop the unload.
        _canUnloadTexture = CanUnloadTexture();
    }

    private void OnDisable()
    {
        if (_canUnloadTexture)
        {
            Resources.UnloadAsset(image.sprite.texture);
        }
    }

    private bool CanUnloadTexture()
    {
        if (dialogsInQueue != null && dialogsInQueue.Length > 0)
        {
            for (int i = 0; i < dialogsInQueue.Length; i++)
            {
                if (ManagerLocator.Get<IDialogManager>().IsDialogueQueued(dialogsInQueue[i]))
                {
                    return false;
                }
            }
        }
        return true;
    }
}
