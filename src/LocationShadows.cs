public class LocationShadows
{
}
