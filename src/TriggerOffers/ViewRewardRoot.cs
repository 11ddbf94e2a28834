namespace TriggerOffers
{
    /// <summary>
    /// The part of an offer view that holds its rewards.
    /// </summary>
    public class ViewRewardRoot : View
    {
        public void Add(View reward)
        {
            reward.transform.SetParent(transform, false);
        }
    }
}
