// Stand-in for UnityEngine.EventSystems.EventSystem (members come with the work that needs them).
namespace UnityEngine.EventSystems
{
    public class EventSystem : UnityEngine.EventSystems.UIBehaviour
    {
    }
}
