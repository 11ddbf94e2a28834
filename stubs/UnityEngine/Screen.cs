// Stand-in for UnityEngine.Screen (members come with the work that needs them).
namespace UnityEngine
{
    public class Screen
    {
    }
}
