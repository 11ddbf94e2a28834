public class LocationsLoadingMode : BaseLoadingMode
{
}
