public class DailyBonusController : IGameUnit
{
}
