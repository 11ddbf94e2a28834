using TMPro;
using UnityEngine;

namespace TriggerOffers
{
    /// <summary>
    /// Sets a text from a format (a Language key of the sheet, or the format itself) and its
    /// arguments.
    /// </summary>
    public class FormatTextSetter : MonoBehaviour
    {
        [SerializeField] private TMP_Text _text;
        [SerializeField] private string _format = "{0}";
        [SerializeField] private string _sheet = "Common";

        public void SetText(params string[] args)
        {
            _text.text = string.Format(Language.Get(_format, _sheet), args);
        }
    }
}
