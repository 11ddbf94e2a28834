namespace Assets.Scripts.Core
{
    public class StorageController
    {
    }
}
