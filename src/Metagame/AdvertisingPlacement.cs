using System;
using System.Collections.Generic;
using System.Linq;
using Advertising;
using Assets.Scripts.Core;
using SpecialEvents.Advertising;
using UnityEngine;

namespace Metagame
{
    /// <summary>
    /// A place where the game offers a rewarded video: capped to a number of views per window of minutes (kept
    /// in the save's ads history), shown to the player segments listed (all when none), rewarding a product.
    /// It is available once a unit has a video loaded for it.
    /// </summary>
    [Serializable]
    public class AdvertisingPlacement
    {
        public Placement placement;
        public List<int> segments = new List<int>();
        public AdvertisingPlacementData Data = new AdvertisingPlacementData();
        /// <summary>The reward's product source: its class and Resources path; and its count.</summary>
        public string rewardType;
        public string rewardSource;
        public int rewardCount;

        [NonSerialized] private IRewardedVideoUnit[] _units = new IRewardedVideoUnit[0];

        public event Action<bool> OnAvailableEvent;

        public bool Available { get; private set; }

        public string Name
        {
            get { return placement.ToString(); }
        }

        /// <summary>
        /// Asks each unit to load a video for this placement.
        /// </summary>
        public void Init(IRewardedVideoUnit[] units)
        {
            _units = units;
            Data.Capable.location = (int)placement;
            foreach (IRewardedVideoUnit unit in units)
            {
                unit.Cache(new CacheAdvertisingRequest(Name, OnCached));
            }
        }

        private void OnCached()
        {
            if (!Available)
            {
                Available = true;
                OnAvailableEvent?.Invoke(true);
            }
        }

        public AdvertisingSegmentUnit[] GetSegmentUnits()
        {
            int status = StorageController.Instance.SavesData.AdsHistoryBlock.UserStatus;
            if (segments.Count > 0 && !segments.Contains(status))
            {
                return new AdvertisingSegmentUnit[0];
            }
            return _units.Select(x => new AdvertisingSegmentUnit(new AdvertisingUnitProduct(x, Name))).ToArray();
        }

        /// <summary>
        /// Shows a video of the first unit that has one and is not capped; a video watched to its end counts a
        /// view and grants the reward. onDone gets whether it was.
        /// </summary>
        public void Show(Action<bool> onDone)
        {
            AdvertisingSegmentUnit unit = GetSegmentUnits().FirstOrDefault(x => x.Product.Cached() && !x.Product.Capped());
            if (Data.Capable.Capped() || unit == null)
            {
                onDone(false);
                return;
            }
            unit.Product.Show(() =>
            {
                StorageController.Instance.SavesData.AdsHistoryBlock.AddView((int)placement);
                new Products.Product((Products.ProductSourceExtended)Resources.Load(rewardSource, Type.GetType(rewardType)), rewardCount).Use();
                StorageController.Instance.SaveAll();
                onDone(true);
            });
        }
    }

    [Serializable]
    public class AdvertisingPlacementData
    {
        public AdvertisingCapping Capable = new AdvertisingCapping();
    }

    /// <summary>
    /// At most maxViews videos in a window of minutes from the first one.
    /// </summary>
    [Serializable]
    public class AdvertisingCapping
    {
        public int maxViews;
        public int minutes;
        [NonSerialized] internal int location;

        public bool Capped()
        {
            return StorageController.Instance.SavesData.AdsHistoryBlock.GetDayViews(location, minutes) >= maxViews;
        }

        /// <summary>Seconds until the window ends (0 when there is none).</summary>
        public int GetTimeLeft()
        {
            return StorageController.Instance.SavesData.AdsHistoryBlock.GetTimeLeft(location, minutes);
        }
    }

    public class AdvertisingSegmentUnit
    {
        public AdvertisingUnitProduct Product { get; private set; }

        public AdvertisingSegmentUnit(AdvertisingUnitProduct product)
        {
            Product = product;
        }
    }

    /// <summary>
    /// A unit's video for one placement.
    /// </summary>
    public class AdvertisingUnitProduct
    {
        private readonly IRewardedVideoUnit _unit;
        private readonly string _placement;

        public AdvertisingUnitProduct(IRewardedVideoUnit unit, string placement)
        {
            _unit = unit;
            _placement = placement;
        }

        public bool Cached()
        {
            return _unit.Cached(_placement);
        }

        public bool Capped()
        {
            return _unit.Capped(_placement);
        }

        public void Show(Action onSuccess)
        {
            _unit.Show(new ShowAdvertisingRequest(_placement, onSuccess));
        }
    }
}
