using System.Collections.Generic;
using System.Linq;
using Advertising;
using SpecialEvents.Advertising;
using UnityEngine;

namespace Metagame
{
    /// <summary>
    /// The ad placements (Resources asset "AdvertisingSettings"). On load the rewarded video unit starts (the
    /// game's own always-ready unit: the ad network's videos are never available here) and each placement
    /// asks it for a video.
    /// </summary>
    public class AdvertisingSettings : ScriptableObject
    {
        public const string PATH = "AdvertisingSettings";

        public List<AdvertisingPlacement> placements = new List<AdvertisingPlacement>();

        public static AdvertisingSettings Instance
        {
            get { return Resources.Load<AdvertisingSettings>(PATH); }
        }

        private void OnEnable()
        {
            var unit = new MockRewardedVideoUnit("Mock");
            unit.Initialize();
            foreach (AdvertisingPlacement placement in placements)
            {
                placement.Init(new IRewardedVideoUnit[] { unit });
            }
        }

        public AdvertisingPlacement GetPlacement(Placement placement)
        {
            return placements.FirstOrDefault(x => x.placement == placement);
        }
    }
}
