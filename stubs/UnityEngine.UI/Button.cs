// Stand-in for UnityEngine.UI.Button (members come with the work that needs them).
namespace UnityEngine.UI
{
    public class Button : UnityEngine.UI.Selectable
    {
    }
}
