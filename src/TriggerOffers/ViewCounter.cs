using TMPro;
using UnityEngine;

namespace TriggerOffers
{
    /// <summary>
    /// A count shown as text.
    /// </summary>
    public class ViewCounter : MonoBehaviour
    {
        [SerializeField] private TMP_Text _text;

        public void SetCount(int count)
        {
            _text.text = count.ToString();
        }
    }
}
