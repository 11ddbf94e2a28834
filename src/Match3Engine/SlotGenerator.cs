using System;
using Randomizing;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// A birth point: drops a new random berry into its slot whenever the slot is empty.
    /// </summary>
    public class SlotGenerator : MonoBehaviour
    {
        private Slot _slot;

        /// <summary>
        /// Asked before a berry is born: a handler that fills the slot itself returns true, and no
        /// berry comes.
        /// </summary>
        public static event Func<SlotGenerator, bool> GenerationHandler;

        public Slot slot
        {
            get { return _slot; }
        }

        public void Initialize(Slot slot, Match3Field field)
        {
            _slot = slot;
        }

        /// <summary>
        /// The new berry starts one slot behind, against gravity, and falls in; true when one
        /// was born.
        /// </summary>
        public bool Generate()
        {
            if (_slot == null || _slot.locked || _slot.GetChild<Chip>() != null)
            {
                return false;
            }
            if (GenerationHandler != null && GenerationHandler(this))
            {
                return true;
            }
            FieldManager fieldManager = GameManager.Match3Module.FieldManager;
            int id = ChipSet.GetRandomId(ChipSet.chipsProbability, RandomProvider.Current.GetRandom(1), c => true);
            Berry berry = fieldManager.GetNewElement<Berry>("Berry" + id, _slot);
            int[] d = Utils.DirMap[(int)_slot.gravitySide];
            berry.transform.position = _slot.transform.position - new Vector3(d[0], d[1], 0f) * fieldManager.slotDistance;
            berry.falling = true;
            berry.movementID = SessionAssistant.Instance.GetMovementID();
            return true;
        }
    }
}
