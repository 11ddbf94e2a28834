// Stand-in for UnityEngine.Canvas (members come with the work that needs them).
namespace UnityEngine
{
    public class Canvas : UnityEngine.Behaviour
    {
    }
}
