using System;
using Facebook.Unity;

/// <summary>
/// Friends of the player's Facebook account, as the game server knows them.
/// </summary>
public class FacebookFriendsPlatform
{
    /// <summary>
    /// Raised with the result when a Facebook login ends (no login flow runs in this build).
    /// </summary>
    public event Action<bool> OnFbLogin;

    public bool IsLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    /// <summary>
    /// Asks the game server for the account's friends; without an answer (offline) there are none.
    /// </summary>
    public void LoadFriends()
    {
        GameServer.Instance.Request("friends", null, null);
    }

    /// <summary>
    /// Tells the game server that this account may have come from an invitation, so the inviter
    /// can be rewarded.
    /// </summary>
    public void FBCheckInvitee()
    {
        GameServer.Instance.Request("friends/checkInvitee", null, null);
    }
}
