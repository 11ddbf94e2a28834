public class MailSystem
{
}
