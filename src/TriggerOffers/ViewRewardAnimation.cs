using RSG;
using UnityEngine;

namespace TriggerOffers
{
    /// <summary>
    /// The animation of a reward of an offer: shows the amount, then plays until its promise
    /// resolves.
    /// </summary>
    public abstract class ViewRewardAnimation : MonoBehaviour
    {
        public abstract void Init(int amount);

        public abstract IPromise PlayAnimation();

        public abstract void KillAnimation();
    }
}
