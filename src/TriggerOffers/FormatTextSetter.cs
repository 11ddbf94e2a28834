using TMPro;
using UnityEngine;

namespace TriggerOffers
{
    /// <summary>
    /// Shows its format with the values given ({0}, {1}...).
    /// </summary>
    public class FormatTextSetter : MonoBehaviour
    {
        [SerializeField] private TMP_Text _text;
        [SerializeField] private string _format = "{0}";

        public void SetText(params string[] args)
        {
            _text.text = string.Format(_format, args);
        }
    }
}
