/*
 * Acts as both the reward and purchase view provider: each provider property returns this object,
 * and each Create call loads the prefab at the path its field names from Resources and returns a
 * new instance.
 */
using System;
using TriggerOffers;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GoldOffers
{
    /// <summary>
    /// Makes an offer's reward and purchase views from the prefabs named here.
    /// </summary>
    [Serializable]
    public class GoldOfferViewProviderContext : IGoldOfferViewProviderContext, IViewRewardProvider, IViewPurchaseProvider
    {
        /// <summary>
        /// Resources path of the prefab; each CreateRewardView call loads it and makes one more
        /// copy.
        /// </summary>
        public string rewardView;
        public string purchaseView;

        public IViewRewardProvider RewardProvider
        {
            get { return this; }
        }

        public IViewPurchaseProvider PurchaseProvider
        {
            get { return this; }
        }

        public ViewReward CreateRewardView()
        {
            return Object.Instantiate(Resources.Load<ViewReward>(rewardView));
        }

        public ViewPurchase CreatePurchaseView()
        {
            return Object.Instantiate(Resources.Load<ViewPurchase>(purchaseView));
        }
    }
}
