// Stand-in for UnityEngine.TextureFormat (members come with the work that needs them).
namespace UnityEngine
{
    public enum TextureFormat
    {
    }
}
