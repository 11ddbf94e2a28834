// Stand-in for TMPro.TextMeshProUGUI: a UI text that keeps its text (nothing is drawn).
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
