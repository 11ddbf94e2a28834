// Stand-in for UnityEngine.AnimationState (members come with the work that needs them).
namespace UnityEngine
{
    public class AnimationState
    {
    }
}
