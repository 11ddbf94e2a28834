/// <summary>
/// A dialog of a special event: opened with the event (and optionally UISpecialEventParams) as its
/// parameters, it shows that event.
/// </summary>
public class BaseDialogEventDialog<T> : BaseDialog where T : SpecialEventItem
{
    protected T _specialEvent;

    protected override void OnOpen(params object[] param)
    {
        OpenWindow((T)param[0], param.Length > 1 ? param[1] as UISpecialEventParams : null);
    }

    public virtual void OpenWindow(T specialEvent, UISpecialEventParams parameters = null)
    {
        _specialEvent = specialEvent;
    }

    /// <summary>
    /// The dialog's main button; the dialog closes.
    /// </summary>
    public virtual void OnAcceptButtonClick()
    {
        Close();
    }
}
