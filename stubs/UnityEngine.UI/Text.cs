// Stand-in for UnityEngine.UI.Text: keeps its text (nothing is drawn).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public string text { get; set; }
    }
}
