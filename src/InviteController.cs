public class InviteController : IGameUnit
{
}
