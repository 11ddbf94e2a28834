namespace TriggerOffers
{
    /// <summary>
    /// Makes the views of an offer's rewards.
    /// </summary>
    public interface IViewRewardProvider
    {
        ViewReward CreateRewardView();
    }
}
