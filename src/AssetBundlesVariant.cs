/// <summary>
/// Graphics quality of the bundles to load; None means not chosen yet.
/// </summary>
public enum AssetBundlesVariant
{
    None,
    GraphicsSD,
    GraphicsMD,
    GraphicsHD
}
