/// <summary>
/// Game event arguments that carry a single public flag, isOnline.
/// </summary>
internal class ConnectionStatusChangedGameEventArgs : GameEventArgs
{
    public bool isOnline;
}
