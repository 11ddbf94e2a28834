namespace Match3Engine
{
    /// <summary>
    /// The player's input to the board; nothing gets through while it is locked.
    /// </summary>
    public class ControlAssistant : MonoSingleton<ControlAssistant>
    {
        public bool IsLocked { get; private set; }

        public void LockInput()
        {
            IsLocked = true;
        }

        public void UnlockInput()
        {
            IsLocked = false;
        }

        /// <summary>
        /// Swaps the chips of two neighbouring slots; true when the swap was a move.
        /// </summary>
        public bool Swap(Slot from, Slot to)
        {
            return !IsLocked && AnimationAssistant.Instance.Swap(from, to);
        }
    }
}
