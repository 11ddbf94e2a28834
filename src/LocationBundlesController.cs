public class LocationBundlesController
{
}
