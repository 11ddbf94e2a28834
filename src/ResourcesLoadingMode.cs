/// <summary>
/// Loading the game's resources at start: the progress is that of the bundles being loaded.
/// </summary>
public class ResourcesLoadingMode : BaseLoadingMode
{
    protected override string TextKey
    {
        get { return "LoadingScreen.LoadingResources"; }
    }

    public override float GetProgressValue()
    {
        return AssetBundlesLoader.Instance.GetLoadingProgress();
    }
}
