using System.Collections.Generic;

namespace GoldOffers
{
    /// <summary>
    /// Builds an offer's product views and the controllers that sell them.
    /// </summary>
    public interface IGoldOfferViewBuilder
    {
        List<GoldOfferProductController> Construct();
    }
}
