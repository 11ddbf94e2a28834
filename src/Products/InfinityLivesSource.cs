using UnityEngine;

namespace Products
{
    /// <summary>
    /// Unlimited lives for count hours.
    /// </summary>
    [CreateAssetMenu(menuName = "Products/Sources/InfinityLivesSource")]
    public class InfinityLivesSource : ProductSourceExtended
    {
        public override void DoAction(int count)
        {
            MonoSingleton<GameController>.Instance.AddHoursNotLoseHearts(count);
        }

        /// <summary>Seconds of unlimited lives left.</summary>
        public override int GetProductBalance()
        {
            return MonoSingleton<GameController>.Instance.GetTimeLeftNotLoseHearts();
        }
    }
}
