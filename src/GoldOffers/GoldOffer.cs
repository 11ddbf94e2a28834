using System.Collections.Generic;
using System.Linq;

namespace GoldOffers
{
    /// <summary>
    /// One offer: its products, shown in the dialog named ViewAsset.
    /// </summary>
    public class GoldOffer
    {
        public int Id;
        public string ViewAsset;
        public List<IGoldOfferProduct> AllProducts = new List<IGoldOfferProduct>();

        /// <summary>
        /// While a product of it can still be bought.
        /// </summary>
        public bool Available()
        {
            return AllProducts.Any(x => x.Available() && !x.IsConsumed());
        }
    }
}
