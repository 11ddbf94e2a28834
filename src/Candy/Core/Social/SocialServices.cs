namespace Candy.Core.Social
{
    public class SocialServices
    {
    }
}
