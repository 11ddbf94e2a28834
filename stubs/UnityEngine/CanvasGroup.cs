// Stand-in for UnityEngine.CanvasGroup: keeps its settings.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public bool interactable { get; set; } = true;
        public float alpha { get; set; } = 1f;
    }
}
