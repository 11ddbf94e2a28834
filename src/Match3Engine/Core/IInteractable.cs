namespace Match3Engine.Core
{
    /// <summary>
    /// An element the player can tap, plainly or with the hammer.
    /// </summary>
    public interface IInteractable
    {
    }
}
