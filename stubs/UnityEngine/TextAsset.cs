// Stand-in for UnityEngine.TextAsset (members come with the work that needs them).
namespace UnityEngine
{
    public class TextAsset : UnityEngine.Object
    {
    }
}
