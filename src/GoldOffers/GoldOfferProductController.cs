using System;
using TriggerOffers;
using Object = UnityEngine.Object;

namespace GoldOffers
{
    /// <summary>
    /// Sells one product from its view: the buy button buys it through the store; once paid its rewards are
    /// given and its view is hidden.
    /// </summary>
    public class GoldOfferProductController
    {
        private readonly IGoldOfferProduct _product;
        private readonly IViewGoldOfferProductRoot _view;

        public event Action<IGoldOfferProduct> OnPurchased;

        public GoldOfferProductController(IGoldOfferProduct product, IViewGoldOfferProductRoot view)
        {
            _product = product;
            _view = view;
            view.Purchase.View.buyButton.onClick.AddListener(Buy);
        }

        /// <summary>
        /// Removes the product's view.
        /// </summary>
        public void Release()
        {
            Object.Destroy(_view.gameObject);
        }

        private void Buy()
        {
            _product.Purchase.Buy(_product.AnalyticsParams, () =>
            {
                foreach (IReward reward in _product.Rewards)
                {
                    reward.Give();
                }
                _view.gameObject.SetActive(false);
                OnPurchased?.Invoke(_product);
            });
        }
    }
}
