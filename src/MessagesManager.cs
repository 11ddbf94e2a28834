using System.Collections.Generic;

/// <summary>
/// Friends' gifts and requests received from the game server for the inbox.
/// </summary>
public class MessagesManager : SimpleMonoSingleton<MessagesManager>
{
    public const string NotificationKey = "Messages";

    public List<string> Messages { get; } = new List<string>();

    /// <summary>
    /// Starts a new session of the inbox: earlier messages are dropped until the server sends
    /// them again (the server stand-in is offline, so none come).
    /// </summary>
    public void Init()
    {
        Messages.Clear();
    }

    /// <summary>
    /// Puts the number of waiting messages on the inbox icon's badge.
    /// </summary>
    public void UpdateMessagesCount(int count)
    {
        GameController.Instance.UINotifications.SetCount(NotificationKey, count);
    }
}
