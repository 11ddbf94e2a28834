/// <summary>
/// The dialog offering more lives, opened by name ("MoreLivesDialog") by the lives types.
/// </summary>
public class MoreLivesDialog : BaseDialog
{
}
