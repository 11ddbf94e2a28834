/*
 * Builds the last-chance offer view for a gold offer. It asks the dialog for one product root per
 * unconsumed product, fills each root's rewards and purchase view through the context providers,
 * and returns a controller per built product. Each purchase view also gets a shop price text. That
 * price comes from the shop element named after the product when it has a positive coin price;
 * otherwise it is double the purchase amount. LastChanceViewPurchace shows that text through a
 * format setter.
 */
using System.Collections.Generic;
using GoldOffers;
using TriggerOffers;
using UnityEngine;

public class LastChanceViewBuilder : IGoldOfferViewBuilder
{
    private readonly GoldOffer _offer;
    private readonly IViewGoldOffer _viewOffer;
    private readonly IGoldOfferViewProviderContext _viewContext;

    public LastChanceViewBuilder(GoldOffer offer, IViewGoldOffer viewOffer, IGoldOfferViewProviderContext viewContext)
    {
        this._offer = offer;
        this._viewOffer = viewOffer;
        this._viewContext = viewContext;
    }

    public List<GoldOfferProductController> Construct()
    {
        var result = new List<GoldOfferProductController>();
        var products = _offer.AllProducts.FindAll(x => !x.IsConsumed());
        var viewProducts = _viewOffer.GetViewProducts(products);

        // Stops at the shorter of the two collections, so a count mismatch builds only the paired
        // products.
        for (int counter = 0; counter < viewProducts.Length && counter < products.Count; counter++)
        {
            var product = products[counter];
            var viewProductRoot = viewProducts[counter];

            Construct
            (
                viewProductRoot.Reward,
                product.Rewards,
                _viewContext.RewardProvider
            );

            var viewPurchase = product.Purchase.Construct(_viewContext.PurchaseProvider);
            viewProductRoot.Purchase.Add(viewPurchase);
            
            // The purchase amount is truncated to int before the shop price is worked out.
            viewPurchase.SetAdditionalPriceText(GetShopPriceAmount((int)product.Purchase.CurrencyAmount(), product.Name).ToString());

            result.Add
            (
                new GoldOfferProductController(product, viewProductRoot)
            );
        }

        return result;
    }

    private void Construct(ViewRewardRoot rewardRoot, IReward[] rewardlist, IViewRewardProvider rewardProvider)
    {
        for (int counter = 0; counter < rewardlist.Length; counter++)
        {
            rewardRoot.Add(rewardlist[counter].Construct(rewardProvider));
        }
    }
    
    /// <summary>
    /// E.g. a purchase of 50 with no shop element, or with one whose coin price is 0, gives 100; a
    /// shop element priced at 120 coins gives 120, whatever the purchase amount.
    /// </summary>
    private int GetShopPriceAmount(int amount, string shopElementId)
    {
        var shopElement = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(shopElementId);
        if(shopElement != null)
        {
            var elementPrice = shopElement.GetPrice(SoftCurrencyType.Coins);
            if(elementPrice > 0)
            {
                amount = elementPrice;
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

public class LastChanceViewPurchace : ViewPurchase
{
    [SerializeField] private FormatTextSetter _shopPriceTextSetter;

    public override void SetAdditionalPriceText(params string[] args)
    {
        _shopPriceTextSetter.SetText(args);
    }
}
