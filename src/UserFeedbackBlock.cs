public class UserFeedbackBlock
{
}
