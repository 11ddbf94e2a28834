/*
 * Holds three serialized private lists: currency amounts, booster entries (counts and infinity end
 * times), and infinite-lives durations. Fix must run after loading and before any other member,
 * because the other methods use the lists without null checks. Entries are created on first add.
 * UseResource and UseBooster remove an entry once its amount reaches zero.
 */
using System.Collections.Generic;
using System.Linq;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<GameResourcesBlock>))]
public class GameResourcesBlock
{
	[ExtendedDataMember("l")]
	private List<GameResource> _list;

	[ExtendedDataMember("b")]
	private List<BoostsV3SaveItem> _boosts;

	[ExtendedDataMember("i")]
	private List<int> _infinityLives;

	public void Fix()
	{
		// Replaces any list that came back null, for example because its key was absent in the
		// loaded data, with an empty one.
		if (_list == null)
		{
			_list = new List<GameResource>();
		}
		if (_boosts == null)
		{
			_boosts = new List<BoostsV3SaveItem>();
		}
		if (_infinityLives == null)
		{
			_infinityLives = new List<int>();
		}
	}

	public IEnumerable<int> GetInfinityLives()
	{
		return _infinityLives;
	}

	public void AddInfLives(int amount)
	{
		// Zero and negative amounts are ignored, so the list only ever holds positive values.
		if (amount > 0)
		{
			_infinityLives.Add(amount);
		}
	}

	public void UseInfLives(int amount)
	{
		if (amount > 0)
		{
			// This removes one entry equal to amount. With no match, FirstOrDefault yields 0,
			// which is never stored, so the list stays unchanged.
			int item = _infinityLives.FirstOrDefault((int x) => amount == x);
			_infinityLives.Remove(item);
		}
	}

	public int GetInfLivesCount()
	{
		return _infinityLives.Count;
	}

	public void AddResources(CrossCurrency id, int amount)
	{
		GameResource gameResource = _list.FirstOrDefault((GameResource x) => id == x.Id);
		if (gameResource == null)
		{
			gameResource = new GameResource(id);
			_list.Add(gameResource);
		}
		// No sign check is made here, and the entry is not removed if the total reaches zero; only
		// UseResource does that.
		gameResource.Amount += amount;
	}

	public int GetResourceAmount(CrossCurrency id)
	{
		GameResource gameResource = _list.FirstOrDefault((GameResource x) => id == x.Id);
		return (gameResource == null) ? 0 : gameResource.Amount;
	}

	public bool UseResource(CrossCurrency id, int amount)
	{
		bool result = false;
		GameResource gameResource = _list.FirstOrDefault((GameResource x) => id == x.Id);
		// Spending succeeds only if the full amount is available. For example, with 10 stored:
		// using 4 leaves 6 and returns true, then using 7 returns false with nothing changed, then
		// using 6 reaches 0 and the entry is removed.
		if (gameResource != null && gameResource.Amount >= amount)
		{
			gameResource.Amount -= amount;
			if (gameResource.Amount == 0)
			{
				_list.Remove(gameResource);
			}
			result = true;
		}
		return result;
	}

	public bool ContainsBooster(BoosterType type)
	{
		return _boosts.Exists((BoostsV3SaveItem x) => type == x.GetBoosterType());
	}

	public void AddBooster(BoosterType type, int amount)
	{
		BoostsV3SaveItem boostsV3SaveItem = _boosts.FirstOrDefault((BoostsV3SaveItem x) => type == x.GetBoosterType());
		if (boostsV3SaveItem == null)
		{
			// The booster type is stored as an int. GetBoosterType is used to compare it back.
			boostsV3SaveItem = new BoostsV3SaveItem
			{
				Type = (int)type
			};
			_boosts.Add(boostsV3SaveItem);
		}
		boostsV3SaveItem.Count += amount;
	}

	public int GetBoosterCount(BoosterType type)
	{
		BoostsV3SaveItem boostsV3SaveItem = _boosts.FirstOrDefault((BoostsV3SaveItem x) => type == x.GetBoosterType());
		return (boostsV3SaveItem == null) ? 0 : boostsV3SaveItem.Count;
	}

	public int GetTotalBoosterCount()
	{
		int total = 0;
		for (int i = 0; i < _boosts.Count; i++)
		{
			total += _boosts[i].Count;
		}
		return total;
	}

	public bool UseBooster(BoosterType type)
	{
		bool result = false;
		BoostsV3SaveItem boostsV3SaveItem = _boosts.FirstOrDefault((BoostsV3SaveItem x) => type == x.GetBoosterType());
		// Each call uses exactly one booster. An entry is removed when its count drops to zero.
		if (boostsV3SaveItem != null && boostsV3SaveItem.Count > 0)
		{
			boostsV3SaveItem.Count--;
			if (boostsV3SaveItem.Count == 0)
			{
				_boosts.Remove(boostsV3SaveItem);
			}
			result = true;
		}
		return result;
	}

	public bool IsAnyBoosterExists()
	{
		// An entry that only carries an infinity end time has count 0, so it does not count here.
		return _boosts.Any((BoostsV3SaveItem x) => x.Count > 0);
	}

	public void SetInfinityBooster(BoosterType type, int time)
	{
		// The end time is the current DateTimeUtils time plus time, in the same units. A new entry
		// created here starts with a count of 0.
		BoostsV3SaveItem boostsV3SaveItem = _boosts.FirstOrDefault((BoostsV3SaveItem x) => type == x.GetBoosterType());
		if (boostsV3SaveItem == null)
		{
			boostsV3SaveItem = new BoostsV3SaveItem
			{
				Type = (int)type
			};
			boostsV3SaveItem.SetEndInfinity(DateTimeUtils.GetCurrentTime() + time);
			_boosts.Add(boostsV3SaveItem);
		}
		else
		{
			boostsV3SaveItem.SetEndInfinity(DateTimeUtils.GetCurrentTime() + time);
		}
	}

	public int GetTimeInfinityBooster(BoosterType type)
	{
		BoostsV3SaveItem boostsV3SaveItem = _boosts.FirstOrDefault((BoostsV3SaveItem x) => type == x.GetBoosterType());
		// If no entry exists for the type, the result is 0.
		if (boostsV3SaveItem == null)
		{
			return 0;
		}
		int endInfinity = boostsV3SaveItem.GetEndInfinity();
		int currentTime = DateTimeUtils.GetCurrentTime();
		// This can be negative once the end time has passed. For example, end 1000 and now 940
		// gives 60; now 1100 gives -100.
		return endInfinity - currentTime;
	}
}
