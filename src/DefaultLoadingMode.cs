/// <summary>
/// Loading screen mode whose text comes from the key LoadingScreen.Loading.
/// </summary>
public class DefaultLoadingMode : BaseLoadingMode
{
    protected override string TextKey
    {
        get { return "LoadingScreen.Loading"; }
    }
}
