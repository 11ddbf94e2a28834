namespace TriggerOffers
{
    /// <summary>
    /// The part of an offer view that holds its purchase view.
    /// </summary>
    public class ViewPurchaseRoot : View
    {
        public ViewPurchase View { get; private set; }

        public void Add(ViewPurchase view)
        {
            view.transform.SetParent(transform, false);
            View = view;
        }
    }
}
