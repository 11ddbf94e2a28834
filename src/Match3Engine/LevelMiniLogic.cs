using System;
using Match3Level;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// The level-wide rule of one mechanic (MiniLogicAssistant adds one for each mechanic a level
    /// holds): it counts the mechanic's items the level asks to clear (Need, from the level data),
    /// hears every item collected from the board, and is told once after each move, when the board
    /// has settled (Process). The level is won only once every mini logic is complete.
    /// </summary>
    public abstract class LevelMiniLogic : MonoBehaviour
    {
        protected FieldDataSO fieldData;

        public int Need { get; protected set; }
        public int Collected { get; protected set; }

        public bool IsComplete
        {
            get { return Collected >= Need; }
        }

        public void Initialize(FieldDataSO fd)
        {
            fieldData = fd;
            Need = CountNeed(fd);
        }

        protected abstract int CountNeed(FieldDataSO fd);

        /// <summary>
        /// True for an item of the mechanic; mechanics not goals of their own are named by their
        /// chip (CollectItemData.mechSettingsName).
        /// </summary>
        protected abstract bool IsOwnItem(CollectItemData data);

        public virtual void OnElementCollected(CollectItemData data)
        {
            if (IsOwnItem(data))
            {
                Collected++;
            }
        }

        /// <summary>
        /// The mechanic's rule after a move; most mechanics have none.
        /// </summary>
        public virtual void Process()
        {
        }

        protected static int GoalCount(FieldDataSO fd, Predicate<int> id)
        {
            int count = 0;
            foreach (Goal goal in fd.goals)
            {
                count += id(goal.colorId) ? goal.count : 0;
            }
            return count;
        }

        /// <summary>
        /// The weights of the element data T on the level's slots added up.
        /// </summary>
        protected static int CellCount<T>(FieldDataSO fd, Func<T, int> weight) where T : BaseElementData
        {
            int count = 0;
            foreach (SlotData slot in fd.slots)
            {
                T data = slot.GetElementData<T>();
                count += data != null ? weight(data) : 0;
            }
            return count;
        }
    }
}
