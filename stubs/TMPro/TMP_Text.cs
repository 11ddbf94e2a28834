// Stand-in for TMPro.TMP_Text (members come with the work that needs them).
namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
    }
}
