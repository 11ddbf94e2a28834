using System;
using System.Collections.Generic;

namespace Match3Engine
{
    /// <summary>
    /// Bonus chip from a match of five: swapped with a chip, it clears every chip of that colour.
    /// </summary>
    public class Rainbow : Chip
    {
        /// <summary>
        /// Called once the rainbow is gone (a turtle waits for it to step in).
        /// </summary>
        [NonSerialized] public Action OnRainbowDestroy;

        protected override void Awake()
        {
            base.Awake();
            LockMatch = true;
        }

        protected override void DestroyChip()
        {
            base.DestroyChip();
            Action destroyed = OnRainbowDestroy;
            OnRainbowDestroy = null;
            if (destroyed != null)
            {
                destroyed();
            }
        }

        /// <summary>
        /// Clears every berry of colour id (all berries for id -1), then the rainbow itself.
        /// </summary>
        public void Activate(int id)
        {
            Match3Field field = parentSlot.Field;
            OnMatch();
            List<Berry> berries = field.GetChips<Berry>();
            for (int i = 0; i < berries.Count; i++)
            {
                if ((id < 0 || berries[i].Id == id) && berries[i].CanInteract())
                {
                    berries[i].OnMatch();
                }
            }
        }
    }
}
