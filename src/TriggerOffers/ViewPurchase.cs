using TMPro;
using UnityEngine.UI;

namespace TriggerOffers
{
    /// <summary>
    /// The purchase part of an offer view (its price and buy button).
    /// </summary>
    public class ViewPurchase : View, IViewPurchase
    {
        public TMP_Text priceText;
        public Button buyButton;

        /// <summary>
        /// A plain purchase view shows no extra price; the offer views that do override this.
        /// </summary>
        public virtual void SetAdditionalPriceText(params string[] args)
        {
        }
    }
}
