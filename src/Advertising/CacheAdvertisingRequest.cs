using System;

namespace Advertising
{
    /// <summary>
    /// Asks a unit to load a video for a placement; the unit answers through CacheSucces.
    /// </summary>
    public class CacheAdvertisingRequest
    {
        private readonly Action _onCached;

        public CacheAdvertisingRequest(string placement, Action onCached)
        {
            _onCached = onCached;
        }

        public void CacheSucces()
        {
            _onCached();
        }
    }
}
