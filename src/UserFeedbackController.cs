public class UserFeedbackController : IGameUnit
{
}
