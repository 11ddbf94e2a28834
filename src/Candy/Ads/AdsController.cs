namespace Candy.Ads
{
    public class AdsController : IGameUnit
    {
    }
}
