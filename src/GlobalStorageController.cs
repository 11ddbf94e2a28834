public class GlobalStorageController
{
}
