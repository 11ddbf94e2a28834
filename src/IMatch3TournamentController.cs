using System.Collections.Generic;
using M3Tournaments;

/// <summary>
/// The match-3 tournaments unit of GameController.
/// </summary>
public interface IMatch3TournamentController : IGameUnit
{
    void UpdateTournaments(List<M3TournamentDTO> tournaments);

    void OnConnected();

    /// <summary>
    /// The known tournament of the type, expired or not; null when there is none.
    /// </summary>
    M3Tournament GetTournamentByType(M3TournamentType type);
}
