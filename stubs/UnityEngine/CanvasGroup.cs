// Stand-in for UnityEngine.CanvasGroup (members come with the work that needs them).
namespace UnityEngine
{
    public class CanvasGroup : UnityEngine.Behaviour
    {
    }
}
