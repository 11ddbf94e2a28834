public class LocationAssetsHolder
{
}
