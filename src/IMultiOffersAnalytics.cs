/// <summary>
/// Analytics hook told each time a multi-offer event item shows up.
/// </summary>
public interface IMultiOffersAnalytics
{
    void OnOfferShowUp(MultiOfferEventItem eventItem);
}
