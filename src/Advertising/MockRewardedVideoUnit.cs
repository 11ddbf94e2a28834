/*
 * Rewarded video unit that completes every request at once without showing anything. Caching
 * always reports success, nothing is ever capped and every placement counts as cached. Initialize
 * and Unitialize only toggle the Initialized flag, and repeated calls change nothing.
 */
namespace Advertising
{
    public class MockRewardedVideoUnit : IAdvertisingUnit, IRewardedVideoUnit
    {
        public bool Initialized { get; private set; }
        public string Name
        {
            get { return _providerName; }
        }

        private readonly string _providerName;


        public MockRewardedVideoUnit(string providerName)
        {
            _providerName = providerName;
        }

        public void Initialize()
        {
            if (!Initialized)
                Initialized = !Initialized;
        }

        public void Unitialize()
        {
            if (Initialized)
                Initialized = !Initialized;
        }

        public bool Capped(string placement) { return false; }
        public bool Cached(string placement) { return true; }

        public void Cache(CacheAdvertisingRequest request)
        {
            request.CacheSucces();
        }

        /// <summary>
        /// The callbacks run synchronously in a fixed order: opened, closed, then success. The
        /// request sees all three before Show returns.
        /// </summary>
        public void Show(ShowAdvertisingRequest request)
        {
            request.VideoOpened();
            request.VideoClosed();
            request.ShowSucces();
        }
    }
}
