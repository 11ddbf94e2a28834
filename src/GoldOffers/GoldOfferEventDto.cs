using System.Collections.Generic;

namespace GoldOffers
{
    /// <summary>
    /// A gold-offer event's data: its offers, in the order they are offered.
    /// </summary>
    public class GoldOfferEventDto
    {
        public List<GoldOffer> Offers = new List<GoldOffer>();
    }
}
