public class JournalDialog
{
}
