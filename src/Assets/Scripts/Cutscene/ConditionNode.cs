using UnityEngine;

namespace Assets.Scripts.Cutscene
{
    /// <summary>
    /// A condition of an event's entry (an asset of the event): Update reads the player's progress,
    /// GetState then tells whether it is met and LeftToPassCondition how many steps are missing.
    /// </summary>
    public abstract class ConditionNode : ScriptableObject
    {
        private int _left;

        public void Update()
        {
            _left = Mathf.Max(0, CountLeft());
        }

        public bool GetState()
        {
            return _left == 0;
        }

        public int LeftToPassCondition()
        {
            return _left;
        }

        protected abstract int CountLeft();
    }
}
