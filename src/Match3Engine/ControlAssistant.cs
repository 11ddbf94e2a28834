using Core.InputModule.GameHandlers;

namespace Match3Engine
{
    /// <summary>
    /// The player's input to the board; nothing gets through while it is locked or while a panel
    /// over the board takes the input. Taps go to the current handler (ordinary play unless a
    /// booster is in use).
    /// </summary>
    public class ControlAssistant : MonoSingleton<ControlAssistant>
    {
        private IHandlerVisitor _visitor = new DefaultHandlerVisitor();

        public bool IsLocked { get; private set; }

        /// <summary>
        /// Set while a panel over the board (the settings) takes the player's input.
        /// </summary>
        public bool Input { get; set; }

        private bool CanInput
        {
            get { return !IsLocked && !Input; }
        }

        public void LockInput()
        {
            IsLocked = true;
        }

        public void UnlockInput()
        {
            IsLocked = false;
        }

        /// <summary>
        /// The current handler as T, or null when the current one is of another kind.
        /// </summary>
        public T GetCurrentVisitor<T>() where T : class, IHandlerVisitor
        {
            return _visitor as T;
        }

        /// <summary>
        /// A tap on a slot of the board.
        /// </summary>
        public void Tap(Slot slot)
        {
            if (CanInput)
            {
                _visitor.OnSlotClick(slot);
            }
        }

        /// <summary>
        /// Swaps the chips of two neighbouring slots; true when the swap was a move.
        /// </summary>
        public bool Swap(Slot from, Slot to)
        {
            return CanInput && AnimationAssistant.Instance.Swap(from, to);
        }
    }
}
