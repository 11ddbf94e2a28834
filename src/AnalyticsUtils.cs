using M3Tournaments;
using Match3Engine;

/// <summary>
/// Values the analytics events share.
/// </summary>
public static class AnalyticsUtils
{
    /// <summary>
    /// The running tournament while a tournament level is played; null for other levels or when the
    /// tournament is unknown or over.
    /// </summary>
    public static string GetChallengeId()
    {
        if (LevelLoadController.Match3Type != Match3Type.Infinity)
        {
            return null;
        }
        M3Tournament tournament = MonoSingleton<GameController>.Instance.M3Tournaments.GetTournamentByType(M3TournamentType.Infinity);
        return tournament != null && !tournament.IsExpired ? tournament.Id : null;
    }
}
