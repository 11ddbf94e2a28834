using Match3Engine;

namespace Core.InputModule.GameHandlers
{
    /// <summary>
    /// How the player's taps on the board are handled: ordinary play or a booster. ControlAssistant
    /// hands each tap to the current one; the tapped chip passes itself back by its kind (OnClick).
    /// </summary>
    public interface IHandlerVisitor
    {
        void OnSlotClick(Slot slot);
        void OnClick(Chip chip);
        void OnClick(Turtle turtle);
        void OnClick(Umbrella umbrella);
    }
}
