/// <summary>
/// The tournaments unit while no tournament runs: it keeps the unit hooks and does nothing else.
/// </summary>
public class IdleM3TournamentController : BaseGameUnit, IMatch3TournamentController
{
}
