/*
 * A last-chance gold offer product whose analytics parameters always report sourceId
 * last_chance_offer, with the product name as the item id.
 */
using GoldOffers;
using TriggerOffers;

[ClassPseudonym("lastChanceProductType")]
[GameDevWare.Serialization.TypeSerializer(typeof(ExtendedHandledSerializer<LastChanceOfferProduct>))]
public class LastChanceOfferProduct : SingleGoldOfferProduct
{
    public override SourceParameters AnalyticsParams
    {
        get
        {
            return new SourceParameters
            {
                sourceTypeId = "default",
                sourceId = "last_chance_offer",
                itemId = Name
            };
        }
    }
}
