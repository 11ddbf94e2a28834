using TriggerOffers;

namespace GoldOffers
{
    /// <summary>
    /// Where an offer's reward and purchase views come from.
    /// </summary>
    public interface IGoldOfferViewProviderContext
    {
        IViewRewardProvider RewardProvider { get; }

        IViewPurchaseProvider PurchaseProvider { get; }
    }
}
