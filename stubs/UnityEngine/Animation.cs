// Stand-in for UnityEngine.Animation (members come with the work that needs them).
namespace UnityEngine
{
    public class Animation : UnityEngine.Behaviour
    {
    }
}
