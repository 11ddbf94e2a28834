/*
 * Single gold-offer product registered for serialization as "lastChanceProductType", whose
 * analytics source is "last_chance_offer" with its Name as the item id.
 */
using GameDevWare.Serialization;
using GoldOffers;

namespace SpecialEvents.LastChance
{
    [ClassPseudonym("lastChanceProductType")]
    [TypeSerializer(typeof(ExtendedHandledSerializer<LastChanceOfferProduct>))]
    public class LastChanceOfferProduct : SingleGoldOfferProduct
    {
        public override SourceParameters AnalyticsParams => new SourceParameters()
        {
            sourceTypeId = "default",
            sourceId = "last_chance_offer",
            itemId = Name
        };
    }
}
