/// <summary>
/// Reminders unit; its hooks are BaseGameUnit's.
/// </summary>
public class RemindersController : BaseGameUnit
{
}
