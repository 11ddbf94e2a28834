/// <summary>
/// The journal window (quests, story photos, friends), opened from the dialog queue.
/// </summary>
public class JournalDialog : BaseDialog
{
}
