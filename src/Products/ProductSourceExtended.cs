using UnityEngine;

namespace Products
{
    /// <summary>
    /// What a product grants and how it is shown: a settings asset per kind of reward.
    /// </summary>
    public abstract class ProductSourceExtended : ScriptableObject
    {
        /// <summary>Grants count of it.</summary>
        public abstract void DoAction(int count);

        /// <summary>How much of it the player has.</summary>
        public abstract int GetProductBalance();

        /// <summary>Whether it can be granted now; a source with a limit says no at the limit.</summary>
        public virtual bool CanBeDone()
        {
            return true;
        }

        /// <summary>The reward item shown for it; none for a source without art.</summary>
        public virtual UIRewardItem GetUI()
        {
            return null;
        }

        /// <summary>The amount as shown under its reward item.</summary>
        public virtual string GetUIText(int count)
        {
            return "x" + count;
        }
    }
}
