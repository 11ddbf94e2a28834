using System;

/// <summary>
/// A friend's gift (isRequest false) or request for a gift (isRequest true) kept by the game server.
/// </summary>
public class ServerRequestInfo : InboxMessage
{
    public string id;
    public string name;
    public bool isRequest;
    /// <summary>The sender's user id.</summary>
    public int user;
    /// <summary>The sender's avatar id and Facebook id.</summary>
    public string aid;
    public string fbid;

    /// <summary>
    /// Accepts the gift or sends what was asked; onDone gets whether the server took it.
    /// </summary>
    public void Accept(Action<bool> onDone)
    {
        GameServer.Instance.Request("acceptRequest", id, response => onDone(response != null));
    }
}
