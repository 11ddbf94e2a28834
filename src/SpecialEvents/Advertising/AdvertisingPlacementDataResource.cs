using System;
using Metagame;

namespace SpecialEvents.Advertising
{
    /// <summary>
    /// A view's reference to an ad placement.
    /// </summary>
    [Serializable]
    public class AdvertisingPlacementDataResource
    {
        public Placement placement;

        public AdvertisingPlacement GetSource()
        {
            return AdvertisingSettings.Instance.GetPlacement(placement);
        }
    }
}
