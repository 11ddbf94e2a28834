// Stand-in for TMPro.TMP_Text: keeps its text (nothing is drawn).
namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public string text { get; set; } = string.Empty;
    }
}
