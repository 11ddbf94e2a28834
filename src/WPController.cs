public class WPController : IGameUnit
{
}
