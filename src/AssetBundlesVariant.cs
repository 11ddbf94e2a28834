public enum AssetBundlesVariant
{
}
