// Stand-in for UnityEngine.UI.Slider (members come with the work that needs them).
namespace UnityEngine.UI
{
    public class Slider : UnityEngine.UI.Selectable
    {
    }
}
