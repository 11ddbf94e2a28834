public class GameResourcesController : IGameUnit
{
}
