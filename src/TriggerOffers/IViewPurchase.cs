namespace TriggerOffers
{
    /// <summary>
    /// The purchase part of an offer view (its price and buy button).
    /// </summary>
    public interface IViewPurchase
    {
    }
}
