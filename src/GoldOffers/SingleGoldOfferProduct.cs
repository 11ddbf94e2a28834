using TriggerOffers;

namespace GoldOffers
{
    /// <summary>
    /// A product bought once: its rewards for one store purchase.
    /// </summary>
    public class SingleGoldOfferProduct : IGoldOfferProduct, IDeserializeHandler
    {
        [ExtendedDataMember("name")]
        public string Name { get; set; }

        [ExtendedDataMember("rewards")]
        public IReward[] Rewards { get; set; }

        [ExtendedDataMember("purchase")]
        public StorePurchase Purchase { get; set; }

        public virtual SourceParameters AnalyticsParams
        {
            get { return new SourceParameters { sourceTypeId = "default", sourceId = "gold_offer", itemId = Name }; }
        }

        public bool Available()
        {
            return Purchase.Product != null;
        }

        public bool IsConsumed()
        {
            return Purchase.IsBought();
        }

        /// <summary>
        /// A product read without rewards has none.
        /// </summary>
        public void OnDeserialize()
        {
            Rewards = Rewards ?? new IReward[0];
        }
    }
}
