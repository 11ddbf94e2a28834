// Stand-in for UnityEngine.Texture2D (members come with the work that needs them).
namespace UnityEngine
{
    public class Texture2D : UnityEngine.Texture
    {
    }
}
