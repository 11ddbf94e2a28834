// Stand-in for UnityEngine.Vector2Int (members come with the work that needs them).
namespace UnityEngine
{
    public struct Vector2Int
    {
    }
}
