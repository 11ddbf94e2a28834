// Stand-in for UnityEngine.Networking.UnityWebRequest (members come with the work that needs them).
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}
