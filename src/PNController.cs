using UnityEngine;

/// <summary>
/// Push notifications. A notification that carries a reward leaves its token with the push plugin
/// (PlayerPrefs); the tokens are claimed from the game server.
/// </summary>
public class PNController : BaseGameUnit
{
    private const string TokensKey = "PNRewardTokens";

    /// <summary>
    /// Tokens are dropped only once the server has taken them; a failed claim keeps them for the
    /// next call.
    /// </summary>
    public void ReadRewardTokens()
    {
        string tokens = PlayerPrefs.GetString(TokensKey, string.Empty);
        if (tokens.Length == 0)
            return;

        GameServer.Instance.Request("pn/claimRewards", tokens, response =>
        {
            if (response != null)
                PlayerPrefs.DeleteKey(TokensKey);
        });
    }
}
