using System;
using Assets.Scripts.Server;

/// <summary>
/// The game server's API: account sync, analytics events and data requests, sent through Server.
/// </summary>
public class GameServer
{
    /// <summary>
    /// State of the comparison between local and account progress.
    /// </summary>
    public class ConflictResolver
    {
        public CompareProgressStatus CurrentResolveStatus { get; set; }
    }

    private static GameServer _instance;

    public readonly ConflictResolver conflictResolver = new ConflictResolver();

    public static GameServer Instance
    {
        get { return _instance ?? (_instance = new GameServer()); }
    }

    /// <summary>
    /// The server gives no player id without a connection, so the device id stands for the player.
    /// </summary>
    public string GetActualId
    {
        get { return AppUtils.GetDeviceId(); }
    }

    /// <summary>
    /// Compares the local progress with the account's; onDone runs once the comparison is resolved.
    /// Without the server's account there is nothing to compare, so the local progress stands.
    /// </summary>
    public void UpdateAccountData(Action onDone)
    {
        conflictResolver.CurrentResolveStatus = CompareProgressStatus.Comparing;
        Request("account", null, response =>
        {
            conflictResolver.CurrentResolveStatus = CompareProgressStatus.Resolved;
            onDone();
        });
    }

    /// <summary>
    /// While connected to the server (never here: the server is offline).
    /// </summary>
    public bool IsOnline()
    {
        return Server.Instance.IsConnected;
    }

    public void SendAnalyticIEvent(string eventName)
    {
        Request("analytics", eventName, null);
    }

    /// <summary>
    /// onResponse gets the server's answer, or null when the request failed.
    /// </summary>
    public void Request(string command, string body, Action<string> onResponse)
    {
        Server.Instance.Send(command, body, onResponse);
    }
}
