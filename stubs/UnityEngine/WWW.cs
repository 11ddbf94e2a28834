// Stand-in for UnityEngine.WWW (members come with the work that needs them).
namespace UnityEngine
{
    public class WWW
    {
    }
}
