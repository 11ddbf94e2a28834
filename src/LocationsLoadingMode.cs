/// <summary>
/// Loading mode for locations; it gives its base this text key.
/// </summary>
public class LocationsLoadingMode : BaseLoadingMode
{
    protected override string TextKey
    {
        get { return "LoadingScreen.LoadingLocation"; }
    }
}
