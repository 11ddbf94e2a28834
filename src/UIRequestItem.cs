using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the inbox: setting its origin (the message it shows) adds it to the inbox and fills it; its button
/// accepts the message.
/// </summary>
public abstract class UIRequestItem : MonoBehaviour
{
    public TMP_Text NameTextElement;
    public TMP_Text OperationTextElement;
    public Image iconImage;

    private InboxMessage _origin;

    public InboxMessage Origin
    {
        get { return _origin; }
        set
        {
            _origin = value;
            InboxContainer.Add(this);
            OnOriginSet();
        }
    }

    protected abstract void OnOriginSet();

    public abstract void OnButtonClick();
}
