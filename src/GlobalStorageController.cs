/// <summary>
/// Device-wide storage, apart from the player's profile: the local save text and the device id.
/// </summary>
public class GlobalStorageController
{
    public static readonly GlobalStorageController Instance = new GlobalStorageController();

    public readonly LocalStorage LocalStorage = new LocalStorage();
}
