using System;
using Assets.Scripts.Core;

namespace TriggerOffers
{
    /// <summary>
    /// An offer product paid through the store: the store product under productKey. The purchase history
    /// counts it bought once bought at offerVersion or a later version.
    /// </summary>
    public class StorePurchase
    {
        public string productKey;
        public int offerVersion;

        /// <summary>
        /// Null when the store does not sell the product.
        /// </summary>
        public IIapProduct Product
        {
            get { return IapController.Instance.ProductsStorage.GetItemByProductKey(productKey); }
        }

        public bool IsBought()
        {
            return StorageController.Instance.IAPHistory.IsProductPurchased(Product, offerVersion);
        }

        /// <summary>
        /// The price, in the store's currency.
        /// </summary>
        public float CurrencyAmount()
        {
            return Product.PriceUsd;
        }

        public ViewPurchase Construct(IViewPurchaseProvider provider)
        {
            ViewPurchase view = provider.CreatePurchaseView();
            view.priceText.text = CurrencyAmount().ToString("0.00");
            return view;
        }

        /// <summary>
        /// Once the store has taken the payment the purchase is recorded (and saved), then onPaid runs;
        /// nothing happens otherwise.
        /// </summary>
        public void Buy(SourceParameters source, Action onPaid)
        {
            IapController.Instance.BuyProductID(Product, (product, result) =>
            {
                if (result == TXN_RESULT.SUCCESS)
                {
                    StorageController.Instance.IAPHistory.AddNewPurchase(product, source, offerVersion);
                    onPaid();
                }
            });
        }
    }
}
