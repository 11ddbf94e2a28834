using GameDevWare.Serialization;

namespace TriggerOffers
{
    /// <summary>
    /// A reward of an offer, read by its "_t" alias.
    /// </summary>
    [TypeSerializer(typeof(ClassActivatorPseudonymSerializer))]
    public interface IReward
    {
        View Construct(IViewRewardProvider provider);

        void Give();
    }
}
