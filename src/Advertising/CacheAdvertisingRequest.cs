using System;

namespace Advertising
{
    /// <summary>
    /// Asks a unit to load a video for a placement; the unit answers through CacheSucces.
    /// </summary>
    public class CacheAdvertisingRequest
    {
        public readonly string Placement;
        private readonly Action _onCached;

        public CacheAdvertisingRequest(string placement, Action onCached)
        {
            Placement = placement;
            _onCached = onCached;
        }

        public void CacheSucces()
        {
            _onCached();
        }
    }
}
