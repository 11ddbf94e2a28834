// Stand-in for UnityEngine.UI.Text and InputField: they keep their text (nothing is drawn or typed).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }
}
