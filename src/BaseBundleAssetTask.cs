public class BaseBundleAssetTask
{
}
