using UnityEngine;

/// <summary>
/// A special event's icon on the game screen: its button acts on the event of the icon part it was set up with.
/// </summary>
public class UISpecialEventIcon : MonoBehaviour
{
    protected IconPart iconPart;

    public virtual void Init(IconPart iconPart)
    {
        this.iconPart = iconPart;
    }

    public virtual void OnButtonClick()
    {
        iconPart.EventItem.OnIconClick();
    }
}
