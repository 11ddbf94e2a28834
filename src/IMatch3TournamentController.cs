/// <summary>
/// The match-3 tournaments unit of GameController.
/// </summary>
public interface IMatch3TournamentController : IGameUnit
{
}
