/*
 * Purchase view that passes its additional price arguments to a FormatTextSetter, which shows the
 * shop price computed by LastChanceViewBuilder.
 */
using GoldOffers;
using TMPro;
using TriggerOffers;
using UnityEngine;
using UnityEngine.UI;

namespace SpecialEvents.LastChance
{
    public class LastChanceViewPurchace : ViewPurchase
    {
        [SerializeField] private FormatTextSetter _shopPriceTextSetter;

        public override void SetAdditionalPriceText(params string[] args)
        {
            _shopPriceTextSetter.SetText(args);
        }
    }
}
