/*
 * Gives an offer window one product's reward and purchase parts, both set in the Unity inspector;
 * the gameObject that IViewGoldOfferProductRoot needs comes from View.
 */
using TriggerOffers;
using UnityEngine;

namespace GoldOffers
{
    /// <summary>
    /// One product's place in an offer window.
    /// </summary>
    public class ViewGoldOfferProductRoot : View, IViewGoldOfferProductRoot
    {
        /// <summary>
        /// If left unassigned in the inspector, Reward and Purchase return null.
        /// </summary>
        [SerializeField] private ViewRewardRoot _reward;
        [SerializeField] private ViewPurchaseRoot _purchase;

        public ViewRewardRoot Reward
        {
            get { return _reward; }
        }

        public ViewPurchaseRoot Purchase
        {
            get { return _purchase; }
        }
    }
}
