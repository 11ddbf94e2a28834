// Stand-in for UnityEngine.EventSystems.EventSystem: keeps its settings (no input arrives here).
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public int pixelDragThreshold { get; set; } = 10;
    }
}
