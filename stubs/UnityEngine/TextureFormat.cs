// Stand-in for UnityEngine.TextureFormat.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32 = 4,
        DXT1 = 10
    }
}
