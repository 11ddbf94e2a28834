namespace TriggerOffers
{
    /// <summary>
    /// The part of an offer view that holds its rewards.
    /// </summary>
    public class ViewRewardRoot : View
    {
    }
}
