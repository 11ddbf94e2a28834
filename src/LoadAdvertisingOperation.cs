/*
 * Builds an advertising user status loader from the server and storage singletons, calls Load, and
 * completes right after Load returns.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Server;

public class LoadAdvertisingOperation : GameLoadOperation
{
    public override void Do()
    {
        var advertisingUserStatusLoader = new AdvertisingUserStatusLoader(Server.Instance, StorageController.Instance);
        advertisingUserStatusLoader.Load();
        CompleteOperation();
    }
}
