using GameDevWare.Serialization;
using TriggerOffers;

namespace GoldOffers
{
    /// <summary>
    /// A product of a gold offer, read by its "_t" alias.
    /// </summary>
    [TypeSerializer(typeof(ClassActivatorPseudonymSerializer))]
    public interface IGoldOfferProduct
    {
        string Name { get; }

        IReward[] Rewards { get; }

        StorePurchase Purchase { get; }

        SourceParameters AnalyticsParams { get; }

        /// <summary>
        /// While the store sells it.
        /// </summary>
        bool Available();

        /// <summary>
        /// Once it has been bought.
        /// </summary>
        bool IsConsumed();
    }
}
