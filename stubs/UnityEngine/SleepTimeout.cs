// Stand-in for UnityEngine.SleepTimeout (members come with the work that needs them).
namespace UnityEngine
{
    public class SleepTimeout
    {
    }
}
