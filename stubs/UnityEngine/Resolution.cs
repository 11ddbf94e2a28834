// Stand-in for UnityEngine.Resolution (members come with the work that needs them).
namespace UnityEngine
{
    public struct Resolution
    {
    }
}
