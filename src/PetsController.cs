public class PetsController : IGameUnit
{
}
