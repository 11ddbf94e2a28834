using Match3Engine;

namespace Core.InputModule.GameHandlers
{
    /// <summary>
    /// Handles a tap on a chip while a booster takes the taps; a chip passes itself by its kind.
    /// </summary>
    public interface IHandlerVisitor
    {
        void OnClick(Chip chip);
        void OnClick(Turtle turtle);
        void OnClick(Umbrella umbrella);
    }
}
