using UnityEngine.UI;

namespace M3Creator
{
    /// <summary>
    /// The level editor's root (the "m3creator" bundle prefab, opened from the debug panel);
    /// closeB is its close button.
    /// </summary>
    public class M3CreatorController : MonoSingleton<M3CreatorController>
    {
        public Button closeB;
    }
}
