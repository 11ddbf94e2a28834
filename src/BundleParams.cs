/// <summary>
/// What the bundle server says about one bundle.
/// </summary>
public class BundleParams
{
    /// <summary>Download size in bytes.</summary>
    public long fileSize;

    public float GetFileSizeInMegaBytes()
    {
        return fileSize / (1024f * 1024f);
    }
}
