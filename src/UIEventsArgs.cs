/// <summary>
/// A UI event sent to the open windows and dialogs.
/// </summary>
public class UIEventsArgs
{
    public UIEventType eventType;
}
