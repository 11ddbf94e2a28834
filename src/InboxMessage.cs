/// <summary>
/// An entry of the inbox: a friend's gift or request, or a server letter. Its product is the gift (none for a
/// plain request or letter).
/// </summary>
public class InboxMessage
{
    public Products.Product Product { get; set; }

    /// <summary>
    /// Takes the entry out of the received messages, so the inbox does not show it again.
    /// </summary>
    public void Remove()
    {
        MessagesManager.Instance.Messages.Remove(this);
    }
}
