public class RouletteController : IGameUnit
{
}
