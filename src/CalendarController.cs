public class CalendarController : IGameUnit
{
}
