using System.Collections.Generic;
using Assets.Scripts.Core;
using M3Tournaments;
using Match3Engine;
using Newtonsoft.Json;

/// <summary>
/// The tournaments unit: keeps the tournaments the game server sent, and marks the endless
/// tournament level (GameController.GetRandomM3Level) completed once it is won.
/// </summary>
public class IdleM3TournamentController : BaseGameUnit, IMatch3TournamentController
{
    public List<M3TournamentDTO> Tournaments { get; private set; } = new List<M3TournamentDTO>();

    public void UpdateTournaments(List<M3TournamentDTO> tournaments)
    {
        Tournaments = tournaments;
    }

    /// <summary>
    /// Back online, the tournaments are asked for again; without an answer the known ones stay.
    /// </summary>
    public void OnConnected()
    {
        GameServer.Instance.Request("m3tournaments", null, response =>
        {
            if (response != null)
                UpdateTournaments(JsonConvert.DeserializeObject<List<M3TournamentDTO>>(response));
        });
    }

    public M3Tournament GetTournamentByType(M3TournamentType type)
    {
        M3TournamentDTO dto = Tournaments.Find(t => t.type == type);
        return dto == null ? null : new M3Tournament(dto);
    }

    public new void OnGameEvent(GameEventArgs args)
    {
        LevelCompletedEventArgs level = args as LevelCompletedEventArgs;
        ProgressData progress = StorageController.Instance.Progress;
        if (level != null && level.isCompleted && level.type.match3Type == Match3Type.Infinity && level.id == progress.InfM3Level)
            progress.InfM3LevelCompleted = true;
    }
}
