/*
 * Counts ad views per location within a time window that opens at the first recorded view.
 * AdsHistory keeps one AdsHistoryItem per location in a dictionary, and reads drop an entry once
 * its window has passed, so the next view starts a new window. The dictionary is not serialized
 * itself. OnSerialize copies it into a list before writing, and OnDeserialize rebuilds it from
 * that list after reading, so each must run at the matching point.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<AdsHistoryItem>))]
public class AdsHistoryItem
{
    public AdsHistoryItem()
    {
    }

    public AdsHistoryItem(int location, int dayStartTime, int dayViews)
    {
        Location = location;
        DayStartTime = dayStartTime;
        DayViews = dayViews;
    }

    [ExtendedDataMember("l")]
    public int Location { get; private set; }

    [ExtendedDataMember("dst")]
    public int DayStartTime { get; private set; }

    [ExtendedDataMember("dv")]
    public int DayViews { get; private set; }

    public void AddView()
    {
        DayViews++;
    }

    /// <summary>
    /// The check is strictly greater. With DayStartTime 1000 and minutes 10 the window ends at
    /// 1600, and the item counts as expired only from 1601 on.
    /// </summary>
    public bool IsExpired(int minutes)
    {
        return DateTimeUtils.GetCurrentTime() > DayStartTime + minutes * Constants.SEC_IN_MINUTE;
    }

    /// <summary>
    /// Goes negative once the window has passed; AdsHistory.GetTimeLeft removes expired items
    /// before it calls this.
    /// </summary>
    public int GetTimeLeft(int minutes)
    {
        return DayStartTime + minutes * Constants.SEC_IN_MINUTE - DateTimeUtils.GetCurrentTime();
    }
}

[TypeSerializer(typeof(AdsHistorySerializer))]
public class AdsHistory
{
    private Dictionary<int, AdsHistoryItem> _items = new Dictionary<int, AdsHistoryItem>();

    public AdsHistory()
    {
    }

    [ExtendedDataMember("userStatus")]
    public int UserStatus { get; set; }

    [ExtendedDataMember("i")]
    private List<AdsHistoryItem> ItemsSerializationContainer { get; set; }

    public IEnumerable<AdsHistoryItem> GetItems()
    {
        return _items.Values;
    }

    /// <summary>
    /// An existing entry is kept unchanged; only an unknown location takes the given start time and
    /// view count.
    /// </summary>
    public void WriteAdsItem(int location, int daysStartTime, int daysViews)
    {
        if (!_items.ContainsKey(location))
        {
            _items.Add(location, new AdsHistoryItem(location, daysStartTime, daysViews));
        }
    }

    public void AddView(int location)
    {
        AdsHistoryItem historyItem;
        if (_items.TryGetValue(location, out historyItem))
        {
            historyItem.AddView();
        }
        else
        {
            // The first view opens a new window at the current time with a count of one.
            _items.Add(location, new AdsHistoryItem(location, DateTimeUtils.GetCurrentTime(), 1));
        }
    }

    public int GetDayViews(int location, int minutes)
    {
        AdsHistoryItem historyItem;
        if (_items.TryGetValue(location, out historyItem))
        {
            // The expired entry is removed here as a side effect of reading, so the next AddView
            // starts a fresh count.
            if (historyItem.IsExpired(minutes))
            {
                _items.Remove(location);
                return 0;
            }

            return historyItem.DayViews;
        }

        return 0;
    }

    public int GetTimeLeft(int location, int minutes)
    {
        AdsHistoryItem historyItem;
        if (_items.TryGetValue(location, out historyItem))
        {
            if (historyItem.IsExpired(minutes))
            {
                _items.Remove(location);
                return 0;
            }

            return historyItem.GetTimeLeft(minutes);
        }

        return 0;
    }

    public void OnDeserialize()
    {
        if (ItemsSerializationContainer == null)
            return;

        foreach (var item in ItemsSerializationContainer)
        {
            // Dictionary.Add throws ArgumentException if two saved items share a Location or the
            // location is already present.
            _items.Add(item.Location, item);
        }
    }

    public void OnSerialize()
    {
        if (ItemsSerializationContainer == null)
            ItemsSerializationContainer = new List<AdsHistoryItem>();

        ItemsSerializationContainer.Clear();
        ItemsSerializationContainer.AddRange(_items.Values);
    }
}
