public class UINotificationsController : IGameUnit
{
}
