/// <summary>
/// The subscription part of a special event: the store product the event sells now.
/// </summary>
public class SubscriptionPart : EventPart
{
    public string idProductCurrent;
}
