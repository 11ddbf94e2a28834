// Stand-in for UnityEngine.Input (members come with the work that needs them).
namespace UnityEngine
{
    public class Input
    {
    }
}
