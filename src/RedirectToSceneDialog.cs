using SpecialEvents;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Tells the player an event is shown in another scene (param: EventRedirectToScene, message); confirm takes
/// them there, cancel only closes.
/// </summary>
public class RedirectToSceneDialog : BaseDialog
{
    public TMP_Text messageText;
    public Button confirmButton;
    public Button cancelButton;

    private EventRedirectToScene _redirect;

    protected override void OnOpen(params object[] param)
    {
        base.OnOpen(param);
        _redirect = (EventRedirectToScene)param[0];
        messageText.text = (string)param[1];
        confirmButton.onClick.RemoveAllListeners();
        confirmButton.onClick.AddListener(Confirm);
        cancelButton.onClick.RemoveAllListeners();
        cancelButton.onClick.AddListener(Close);
    }

    private void Confirm()
    {
        Close();
        _redirect.Redirect();
    }
}
