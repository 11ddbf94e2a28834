// Stand-in for UnityEngine.Camera: rendering has no effect here.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }
}
