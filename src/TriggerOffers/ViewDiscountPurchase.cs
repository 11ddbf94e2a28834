/*
 * Overrides SetAdditionalPriceText to pass every argument to the discount-percent
 * FormatTextSetter.
 */
using UnityEngine;

namespace TriggerOffers
{
    public class ViewDiscountPurchase : ViewPurchase
    {
        [SerializeField] private FormatTextSetter _PercentDiscountTextSetter;

        public override void SetAdditionalPriceText(params string[] args)
        {
            _PercentDiscountTextSetter.SetText(args);
        }
    }
}
