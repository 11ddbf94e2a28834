/*
 * Turns a GoldOffer's unconsumed products into GoldOfferProductControllers. It asks the view for
 * one root per product and fills each root with reward views and a purchase view. Each purchase
 * also gets a shop-price text worked out from MagicBox. The view, offer and provider context are
 * supplied at construction.
 */
using System.Collections.Generic;
using GoldOffers;
using TriggerOffers;

namespace SpecialEvents.LastChance
{
    public class LastChanceViewBuilder : IGoldOfferViewBuilder
    {
        private readonly GoldOffer _offer;
        private readonly IViewGoldOffer _viewOffer;
        private readonly IGoldOfferViewProviderContext _viewContext;

        public LastChanceViewBuilder(GoldOffer offer, IViewGoldOffer viewOffer, IGoldOfferViewProviderContext viewContext)
        {
            _offer = offer;
            _viewOffer = viewOffer;
            _viewContext = viewContext;
        }

        public List<GoldOfferProductController> Construct()
        {
            List<GoldOfferProductController> controllers = new List<GoldOfferProductController>();

            List<IGoldOfferProduct> notConsumedProducts = _offer.AllProducts.FindAll(x => !x.IsConsumed());
            
            IViewGoldOfferProductRoot[] viewGoldOfferProducts = _viewOffer.GetViewProducts(notConsumedProducts);
            
            // Bounding by both lengths keeps the loop in range if the view returns a different
            // number of roots than there are products.
            for (int i = 0; i < viewGoldOfferProducts.Length && i < notConsumedProducts.Count; i++)
            {
                IGoldOfferProduct product = notConsumedProducts[i];
                IViewGoldOfferProductRoot viewGoldOfferProduct = viewGoldOfferProducts[i];
                
                Construct(viewGoldOfferProduct.Reward, product.Rewards, 
                    _viewContext.RewardProvider);
                var viewPurchase = product.Purchase.Construct(_viewContext.PurchaseProvider);

                viewGoldOfferProduct.Purchase.Add(viewPurchase);
                // For example, a purchase amount of 150 shows 400 if the shop element with this
                // product's Name costs 400 coins. It shows 300 if that element is missing or its
                // coin price is 0 or less. The (int) cast drops any fraction first.
                viewPurchase.SetAdditionalPriceText($"{GetShopPriceAmount((int)product.Purchase.CurrencyAmount(), product.Name)}");
                
                controllers.Add(new GoldOfferProductController(product, viewGoldOfferProduct));
            }

            return controllers;
        }

        private void Construct(
            ViewRewardRoot rewardRoot, IReward[] rewardlist,
            IViewRewardProvider rewardProvider)
        {
            for (int i = 0; i < rewardlist.Length; i++)
            {
                rewardRoot.Add(rewardlist[i].Construct(rewardProvider));
            }
        }

        private int GetShopPriceAmount(int amount, string shopElementId)
        {
            // Shop elements are matched by the product's Name.
            ShopElement shopElement = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(shopElementId);
            if (shopElement != null)
            {
                int price = shopElement.GetPrice(SoftCurrencyType.Coins);
                if (price > 0)
                {
                    amount = price;
                }
                else
                {
                    amount *= 2;
                }
            }
            else
            {
                amount *= 2;
            }

            return amount;
        }
    }
}
