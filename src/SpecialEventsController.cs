public class SpecialEventsController : IGameUnit
{
}
