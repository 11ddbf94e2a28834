using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TriggerOffers
{
    /// <summary>
    /// The purchase part of an offer view (its price and buy button); its additional price text (a
    /// reference price, a discount) shows the arguments as they come.
    /// </summary>
    public class ViewPurchase : View, IViewPurchase
    {
        public TMP_Text priceText;
        public Button buyButton;
        [SerializeField] private TMP_Text _additionalPriceText;

        public virtual void SetAdditionalPriceText(params string[] args)
        {
            _additionalPriceText.text = string.Join(" ", args);
        }
    }
}
