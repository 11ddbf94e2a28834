/// <summary>
/// The scene object holding the loaded location assets; hiding it hides the location.
/// </summary>
public class LocationAssetsHolder : MonoSingleton<LocationAssetsHolder>
{
}
