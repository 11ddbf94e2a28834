using System.Collections.Generic;

/// <summary>
/// The offers manager: told when the application pauses or resumes, asked for the player's offer segments.
/// </summary>
public interface IOfferManager
{
    void OnPause(bool paused);

    /// <summary>
    /// The segments the player is in, as the server names them.
    /// </summary>
    IEnumerable<string> GetActiveSegemtns();
}
