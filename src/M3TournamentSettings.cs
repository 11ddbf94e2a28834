public class M3TournamentSettings
{
}
