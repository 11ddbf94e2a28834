/*
 * Grants unlimited lives through GameController: DoAction passes count on as hours of not losing
 * hearts, and the balance is read back from the same controller as the time still left.
 */
using UnityEngine;

namespace Products
{
    /// <summary>
    /// Unlimited lives for count hours.
    /// </summary>
    [CreateAssetMenu(menuName = "Products/Sources/InfinityLivesSource")]
    public class InfinityLivesSource : ProductSourceExtended
    {
        [SerializeField] protected AssetBundleGameObject m_Prefab = null;

        public override UIRewardItem GetUI()
        {
            // The bundle asset may yield nothing, so GetUI then returns null instead of failing on
            // GetComponent.
            var instance = m_Prefab.GetSource();
            return instance ? instance.GetComponent<UIRewardItem>() : null;
        }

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
