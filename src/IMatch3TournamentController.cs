public interface IMatch3TournamentController : IGameUnit
{
}
