namespace TriggerOffers
{
    /// <summary>
    /// Makes the purchase views of an offer's products.
    /// </summary>
    public interface IViewPurchaseProvider
    {
        ViewPurchase CreatePurchaseView();
    }
}
