using Match3Engine;

namespace Core.InputModule.GameHandlers
{
    /// <summary>
    /// Ordinary play by taps: a tap selects a slot, a tap on a neighbour of the selected slot swaps
    /// the two chips. A chip that reacts to taps takes the tap itself and clears the selection.
    /// </summary>
    public class DefaultHandlerVisitor : IHandlerVisitor
    {
        private Slot _selected;

        /// <summary>
        /// The selected slot, null when none is selected.
        /// </summary>
        public Slot GetSelectedSlot()
        {
            return _selected;
        }

        public void OnDeactivate()
        {
            _selected = null;
        }

        /// <summary>
        /// A swap that is no move (no neighbour, no match) leaves the tapped slot selected.
        /// </summary>
        public void OnSlotClick(Slot slot)
        {
            Chip chip = slot.GetChild<Chip>();
            if (_selected != null && _selected != slot && ControlAssistant.Instance.Swap(_selected, slot)
                || chip != null && chip.OnDefaultClick(slot))
            {
                _selected = null;
                return;
            }
            _selected = slot;
        }
    }
}
