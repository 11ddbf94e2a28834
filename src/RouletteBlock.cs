/*
 * Tracks free roulette spins for each roulette id in a private list that is saved under key "l".
 * Each id gets a history entry the first time a spin is added; lookups for an unknown id return
 * false or 0 instead of failing. Spins are counted by source, so UseSpin can report which source
 * it consumed.
 */
using System.Collections.Generic;
using System.Linq;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<RouletteBlock>))]
public class RouletteBlock
{
    [ExtendedDataMember("l")]
    private List<RouletteHistoryItem> _list = new List<RouletteHistoryItem>();

    public void ClearAll()
    {
        _list.Clear();
    }

    public bool IsFreeSpin(string id)
    {
        RouletteHistoryItem item = _list.FirstOrDefault(x => id == x.Id);
        return item != null && item.FreeSpins > 0;
    }

    public int GetFreeSpinsCount()
    {
        // Sums free spins across all ids; an empty list gives 0.
        return _list.Sum(x => x.FreeSpins);
    }

    public int GetFreeSpinsCount(string id)
    {
        RouletteHistoryItem item = _list.FirstOrDefault(x => id == x.Id);
        return item == null ? 0 : item.FreeSpins;
    }

    public void AddFreeSpin(string id, RewardSourceType sourceType)
    {
        RouletteHistoryItem item = _list.FirstOrDefault(x => id == x.Id);
        if (item == null)
        {
            item = new RouletteHistoryItem(id);
            _list.Add(item);
        }

        // Every call adds one free spin; only Purchase and Tournament sources also raise their own
        // counter.
        item.FreeSpins += 1;
        switch (sourceType)
        {
            case RewardSourceType.Purchase:
                item.Purchased += 1;
                break;
            case RewardSourceType.Tournament:
                item.TournamentRewards += 1;
                break;
        }
    }

    public bool UseSpin(string id, out RewardSourceType type)
    {
        type = RewardSourceType.Default;
        RouletteHistoryItem item = _list.FirstOrDefault(x => id == x.Id);
        // Tournament spins are consumed before purchased ones, and any other spin reports Default.
        // Example: 2 free spins with 1 tournament and 1 purchase report Tournament first, then
        // Purchase. With no free spins, it returns false and the type stays Default.
        if (item != null && item.FreeSpins > 0)
        {
            item.FreeSpins -= 1;
            item.SpinsUsed += 1;

            if (item.TournamentRewards > 0)
            {
                type = RewardSourceType.Tournament;
                item.TournamentRewards -= 1;
            }
            else if (item.Purchased > 0)
            {
                type = RewardSourceType.Purchase;
                item.Purchased -= 1;
            }

            return true;
        }

        return false;
    }

    public int SpinsUsed(string id)
    {
        var item = _list.FirstOrDefault(x => id == x.Id);
        return item == null ? 0 : item.SpinsUsed;
    }

    public IEnumerable<string> GetRouletteIds()
    {
        // Yields ids lazily, in the order they were first added.
        for (int x = 0; x < _list.Count; x++)
        {
            yield return _list[x].Id;
        }
    }
}
