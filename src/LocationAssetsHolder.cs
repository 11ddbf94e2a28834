/// <summary>
/// The scene object holding the loaded location assets; hiding it hides the location.
/// </summary>
public class LocationAssetsHolder : MonoSingleton<LocationAssetsHolder>
{
    /// <summary>
    /// The parts of the location the holder keeps: the loaded "Locations" object with the buildings.
    /// </summary>
    public enum LocationPart
    {
        Locations
    }
}
