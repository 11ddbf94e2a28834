using Assets.Scripts.Core;
using Assets.Scripts.Server;

/// <summary>
/// Asks the server for the player's advertising status and keeps it in the save's ads history;
/// when the request fails the stored status stays.
/// </summary>
public class AdvertisingUserStatusLoader
{
    private readonly Server _server;
    private readonly StorageController _storage;

    public AdvertisingUserStatusLoader(Server server, StorageController storage)
    {
        _server = server;
        _storage = storage;
    }

    public void Load()
    {
        _server.Send("ads/userStatus", null, response =>
        {
            int status;
            if (response != null && int.TryParse(response, out status))
            {
                _storage.SavesData.AdsHistoryBlock.UserStatus = status;
                _storage.SaveAll(false);
            }
        });
    }
}
