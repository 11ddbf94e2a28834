public class RemindersController : IGameUnit
{
}
