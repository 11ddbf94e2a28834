public class MessagesManager
{
}
