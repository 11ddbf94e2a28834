using UnityEngine;

/// <summary>
/// Remembers the user who referred this player and reports it to the game server.
/// </summary>
public class RefferalsManager
{
    private const string UserKey = "ReferralUser";
    private static RefferalsManager _instance;

    public static RefferalsManager GetInstance()
    {
        return _instance ?? (_instance = new RefferalsManager());
    }

    /// <summary>
    /// Kept locally so it survives a failed request.
    /// </summary>
    public void SaveUser(string user)
    {
        PlayerPrefs.SetString(UserKey, user);
        PlayerPrefs.Save();
        GameServer.Instance.Request("referrals/saveUser", user, null);
    }
}
