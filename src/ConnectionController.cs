using Assets.Scripts.Server;

/// <summary>
/// Tells whether the game is online, and can show the no-connection dialog when it is not.
/// </summary>
public class ConnectionController : MonoSingleton<ConnectionController>
{
    public bool HasInetConnection(bool showNoConnectionDialog)
    {
        bool connected = Server.Instance.IsConnected;
        if (!connected && showNoConnectionDialog)
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("NoInternetDialog");
        }
        return connected;
    }
}
