using TriggerOffers;
using UnityEngine;

namespace GoldOffers
{
    /// <summary>
    /// One product's place in an offer window: its rewards and its purchase.
    /// </summary>
    public interface IViewGoldOfferProductRoot
    {
        GameObject gameObject { get; }

        ViewRewardRoot Reward { get; }

        ViewPurchaseRoot Purchase { get; }
    }
}
