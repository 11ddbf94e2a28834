// Stand-in for UnityEngine.Rect (members come with the work that needs them).
namespace UnityEngine
{
    public struct Rect
    {
    }
}
