public class JournalFriend
{
}
