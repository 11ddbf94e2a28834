/// <summary>
/// The player's place in the rating, which the game server keeps; it can be had only while the server is online.
/// </summary>
public class RatingController
{
    /// <summary>The rating could be asked of the server.</summary>
    public bool IsLoaded { get; private set; }

    public void Init()
    {
        GameServer.Instance.Request(GetType().Name, null, response => IsLoaded = response != null);
    }
}
