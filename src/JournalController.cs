public class JournalController
{
}
