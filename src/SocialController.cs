public class SocialController
{
}
