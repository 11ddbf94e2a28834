public class AssetBundlesLoader
{
}
