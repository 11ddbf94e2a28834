using TMPro;
using UnityEngine;

namespace TriggerOffers
{
    /// <summary>
    /// The purchase part of an offer's view: its additional price text (a reference price, a
    /// discount) shows the arguments as they come.
    /// </summary>
    public class ViewPurchase : MonoBehaviour
    {
        [SerializeField] private TMP_Text _additionalPriceText;

        public virtual void SetAdditionalPriceText(params string[] args)
        {
            _additionalPriceText.text = string.Join(" ", args);
        }
    }
}
