using Core.InputModule.GameHandlers;

namespace Match3Engine.Core
{
    /// <summary>
    /// An element the player can tap, plainly or with the hammer.
    /// </summary>
    public interface IInteractable
    {
        bool OnDefaultClick(Slot selected);
        void OnHammerClick(HammerHandlerVisitor visitor);
    }
}
