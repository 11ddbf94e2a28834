public class IdleM3TournamentController : IMatch3TournamentController
{
}
