/// <summary>
/// The offers manager as GameController sees it: told when the application pauses or resumes.
/// </summary>
public interface IOfferManager
{
    void OnPause(bool paused);
}
