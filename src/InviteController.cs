/// <summary>
/// Friend invitations unit; its hooks are BaseGameUnit's.
/// </summary>
public class InviteController : BaseGameUnit
{
}
