using TMPro;
using UnityEngine;

/// <summary>
/// An event's icon: shows the time the event has left, refreshed once a second, and opens the
/// event on click.
/// </summary>
public class UISpecialEventIcon : MonoBehaviour
{
    [SerializeField] private TMP_Text _timerText;

    protected IconPart iconPart;
    private float _nextUpdate;

    public virtual void Init(IconPart iconPart)
    {
        this.iconPart = iconPart;
        UpdateTimerText();
    }

    private void Update()
    {
        if (iconPart != null && Time.time >= _nextUpdate)
        {
            UpdateTimerText();
        }
    }

    protected virtual void UpdateTimerText()
    {
        _nextUpdate = Time.time + 1f;
        _timerText.text = iconPart.EventItem.IsTimedEvent() ? UiTimer.Format(iconPart.EventItem.GetSecondsLeft()) : string.Empty;
    }

    public virtual void OnButtonClick()
    {
        iconPart.EventItem.OnIconClick();
    }
}
