// Stand-in for UnityEngine.Caching (members come with the work that needs them).
namespace UnityEngine
{
    public class Caching
    {
    }
}
