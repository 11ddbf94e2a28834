/// <summary>
/// What a popup hands to the callback it is opened with when it closes; the lives popups pass none.
/// </summary>
public class PopupCallbackParameters
{
}
