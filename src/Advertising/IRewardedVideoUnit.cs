namespace Advertising
{
    /// <summary>
    /// A unit that shows rewarded videos, by placement name.
    /// </summary>
    public interface IRewardedVideoUnit
    {
        bool Capped(string placement);
        bool Cached(string placement);
        void Cache(CacheAdvertisingRequest request);
        void Show(ShowAdvertisingRequest request);
    }
}
