using System.Collections.Generic;

/// <summary>
/// Friends' gifts and requests received from the game server for the inbox.
/// </summary>
public class MessagesManager : MonoSingleton<MessagesManager>
{
    public List<string> Messages { get; } = new List<string>();

    /// <summary>
    /// Starts a new session of the inbox: earlier messages are dropped until the server sends
    /// them again (the server stand-in is offline, so none come).
    /// </summary>
    public void Init()
    {
        Messages.Clear();
    }
}
