/// <summary>
/// The player's team, which the game server keeps; it can be had only while the server is online (it is offline here).
/// </summary>
public class TeamsController
{
    /// <summary>The team data could be asked of the server.</summary>
    public bool IsLoaded { get; private set; }

    /// <summary>The player's team; none until the server sends it.</summary>
    public Team CurrentTeam { get; private set; }

    public void Init()
    {
        GameServer.Instance.Request(GetType().Name, null, response =>
        {
            IsLoaded = response != null;
            if (IsLoaded)
            {
                CurrentTeam = UnityEngine.JsonUtility.FromJson<Team>(response);
            }
        });
    }
}
