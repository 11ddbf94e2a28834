using Match3Engine;

namespace Core.InputModule.GameHandlers
{
    /// <summary>
    /// How the player's taps on the board are handled: ordinary play or a booster. ControlAssistant
    /// hands each tap to the current one; OnDeactivate drops what a visitor holds (its selection).
    /// </summary>
    public interface IHandlerVisitor
    {
        void OnDeactivate();
        void OnSlotClick(Slot slot);
    }
}
