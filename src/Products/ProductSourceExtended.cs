using UnityEngine;

namespace Products
{
    /// <summary>
    /// The source of a product: what granting count of it does, whether it can be granted now, its reward view and
    /// the player's balance of it.
    /// </summary>
    public abstract class ProductSourceExtended : ScriptableObject
    {
        public abstract UIRewardItem GetUI();

        public abstract void DoAction(int count);

        /// <summary>
        /// A source can always grant unless it refuses for its own reasons.
        /// </summary>
        public virtual bool CanBeDone()
        {
            return true;
        }

        public abstract int GetProductBalance();

        /// <summary>The amount as shown under its reward view.</summary>
        public virtual string GetUIText(int count)
        {
            return "x" + count;
        }
    }
}
