/// <summary>
/// The events calendar (CalendarController), opened by name.
/// </summary>
public class CalendarDialog : BaseDialog
{
}
