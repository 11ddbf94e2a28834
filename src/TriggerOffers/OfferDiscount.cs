using GameDevWare.Serialization;

namespace TriggerOffers
{
    /// <summary>
    /// A discount in percent, as offers' data name it ("_t": "percentDiscount") where an
    /// IPercentDiscount is read.
    /// </summary>
    [ClassPseudonym("percentDiscount")]
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<OfferDiscount>))]
    public class OfferDiscount : IPercentDiscount
    {
        [ExtendedDataMember("percent")]
        public int percent;

        public int PercentDiscount
        {
            get { return percent; }
        }
    }
}
