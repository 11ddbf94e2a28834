public class CharactersController : IGameUnit
{
}
