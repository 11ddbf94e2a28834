// Stand-in for UnityEngine.SystemInfo (members come with the work that needs them).
namespace UnityEngine
{
    public class SystemInfo
    {
    }
}
