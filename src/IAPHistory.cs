/*
 * Records a player's in-app purchases and viewed offers, and computes spending statistics from
 * them. Purchases sit in a dictionary keyed by the product history key, and viewed offers in one
 * keyed by offer id. Before saving, OnSerialize copies both into lists, and after loading,
 * OnDeserialize rebuilds the dictionaries from those lists. AddNewPurchase updates the totals,
 * saves through the storage controller and then notifies IAP event handlers.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using GameDevWare.Serialization;
using Match3Engine;
using UnityEngine;

[TypeSerializer(typeof(IAPHistorySerializer))]
public class IAPHistory
{
	/// <summary>
	/// One aggregated entry per product history key, not one per purchase.
	/// </summary>
	private Dictionary<string, IAPHistoryItem> _items = new Dictionary<string, IAPHistoryItem>();

	private Dictionary<string, IAPHistoryViewedOffer> _viewedOffers = new Dictionary<string, IAPHistoryViewedOffer>();

	private int _firstLaunchUnixTime;

	/// <summary>
	/// Lists used only for the save format; the dictionaries are the working data.
	/// </summary>
	[ExtendedDataMember("items")]
	private List<IAPHistoryItem> ItemsSerializationContainer { get; set; }

	[ExtendedDataMember("viewedOffers")]
	private List<IAPHistoryViewedOffer> ViewedOffersSerializationContainer { get; set; }

	[ExtendedDataMember("moneyspent")]
	public float TotalMoneySpent { get; set; }

	[ExtendedDataMember("lastvalue")]
	public float LastDepositValue { get; set; }

	[ExtendedDataMember("maxvalue")]
	public float MaxDepositValue { get; set; }

	[ExtendedDataMember("bankfueshowed")]
	public bool IsBankFUEShowed { get; set; }

	[ExtendedDataMember("lpl")]
	public int LastPurchaseLevel { get; set; }

	/// <summary>
	/// Not saved; Recalculate works it out again from the items.
	/// </summary>
	public int LastPurchaseUnixTime { get; private set; }

	[ExtendedDataMember("firstlaunchtime")]
	public int FirstLaunchUnixTime
	{
		get
		{
			return _firstLaunchUnixTime;
		}
		// Zero or negative values are ignored, so a saved 0 keeps the current time set by the
		// constructor.
		set
		{
			if (value > 0)
			{
				_firstLaunchUnixTime = value;
			}
		}
	}

	public IAPHistory()
	{
		_firstLaunchUnixTime = DateTimeUtils.GetCurrentTime();
	}

	public void AddNewPurchase(IIapProduct product, SourceParameters sourceParams, int offerVersion = 0)
	{
		// Each call records exactly one purchase at the current time.
		WritePurchase(product.HistoryKey, 1, DateTimeUtils.GetCurrentTime(), offerVersion);
		TotalMoneySpent += product.PriceUsd;
		LastDepositValue = Mathf.Max(LastDepositValue, product.PriceUsd);
		MaxDepositValue = Mathf.Max(MaxDepositValue, product.PriceUsd);
		LastPurchaseLevel = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
		Recalculate();
		// Saving happens before handlers are notified.
		MonoSingleton<StorageController>.Instance.SaveAll(false);
		// Values are captured in locals before the callback closure is built.
		int totalDepositsCount = GetTotalDepositsCount();
		float totalSpentValue = TotalMoneySpent;
		EventManager.Instance.Call(delegate(IIapEventHandler x)
		{
			x.OnNewPurchaseProcessed(product, sourceParams, totalDepositsCount, totalSpentValue);
		});
	}

	public bool IsProductPurchased(IIapProduct product, int offerVersion)
	{
		if (product == null)
		{
			return false;
		}
		IAPHistoryItem value;
		if (!_items.TryGetValue(product.HistoryKey, out value))
		{
			return false;
		}
		// A stored version of 2 counts as purchased for a requested version of 1 or 2, but not for
		// 3.
		return value.OfferVersion >= offerVersion;
	}

	public int GetDaysFromRegistration()
	{
		int num = DateTimeUtils.GetCurrentTime() - FirstLaunchUnixTime;
		if (num > 0)
		{
			// TimeSpan.Days drops partial days: 90000 seconds gives 1.
			System.TimeSpan timeSpan = new System.TimeSpan(0, 0, num);
			return timeSpan.Days;
		}
		return 0;
	}

	public int GetDaysWithoutPurchase()
	{
		// Counts from the later of the last purchase and the first launch, so a player who never
		// bought counts from the first launch.
		int num = DateTimeUtils.GetCurrentTime() - Mathf.Max(LastPurchaseUnixTime, FirstLaunchUnixTime);
		if (num > 0)
		{
			System.TimeSpan timeSpan = new System.TimeSpan(0, 0, num);
			return timeSpan.Days;
		}
		return 0;
	}

	public bool IsDepositor()
	{
		return _items.Count > 0;
	}

	public float GetAverageDepositValue()
	{
		int num = 0;
		foreach (IAPHistoryItem value in _items.Values)
		{
			num += value.PurchaseCount;
		}
		// Example: 30 spent over 3 purchases gives 10; with no purchases it returns 0 instead of
		// dividing by zero.
		return (num != 0) ? (TotalMoneySpent / (float)num) : 0f;
	}

	public int GetTotalMoneySpentCeil()
	{
		return Mathf.CeilToInt(TotalMoneySpent);
	}

	public int GetTotalDepositsCount()
	{
		if (_items.Count <= 0)
		{
			return 0;
		}
		return _items.Values.Sum((IAPHistoryItem x) => x.PurchaseCount);
	}

	public void OnDeserialize()
	{
		if (ViewedOffersSerializationContainer != null)
		{
			// Null entries are dropped before the dictionary is filled; Dictionary.Add throws if
			// two entries share a key.
			ViewedOffersSerializationContainer.RemoveAll((IAPHistoryViewedOffer x) => x == null);
			foreach (IAPHistoryViewedOffer item in ViewedOffersSerializationContainer)
			{
				_viewedOffers.Add(item.Id, item);
			}
		}
		if (ItemsSerializationContainer != null)
		{
			foreach (IAPHistoryItem item2 in ItemsSerializationContainer)
			{
				_items.Add(item2.ProductKey, item2);
			}
		}
		// Rebuilds LastPurchaseUnixTime, which is not part of the saved data.
		Recalculate();
	}

	public void OnSerialize()
	{
		if (ViewedOffersSerializationContainer == null)
		{
			// The lists are rebuilt from scratch on every save.
			ViewedOffersSerializationContainer = new List<IAPHistoryViewedOffer>();
		}
		ViewedOffersSerializationContainer.Clear();
		ViewedOffersSerializationContainer.AddRange(_viewedOffers.Values);
		if (ItemsSerializationContainer == null)
		{
			ItemsSerializationContainer = new List<IAPHistoryItem>();
		}
		ItemsSerializationContainer.Clear();
		ItemsSerializationContainer.AddRange(_items.Values);
	}

	public void AddOfferView(string offerId, int offerVersion)
	{
		if (!_viewedOffers.ContainsKey(offerId))
		{
			_viewedOffers.Add(offerId, new IAPHistoryViewedOffer(offerId, offerVersion));
			return;
		}
		// A repeat view keeps the higher version: stored 3 with a new view of 2 stays 3.
		_viewedOffers[offerId].OfferVersion = Mathf.Max(_viewedOffers[offerId].OfferVersion, offerVersion);
	}

	public IEnumerable<IAPHistoryViewedOffer> GetViewedOffers()
	{
		// Returns the live dictionary view, not a copy.
		return _viewedOffers.Values;
	}

	public void RemoveAllOfferViews()
	{
		_viewedOffers.Clear();
	}

	private void WritePurchase(string productKey, int count, int lastTime, int offerVersion)
	{
		IAPHistoryItem value;
		if (_items.TryGetValue(productKey, out value))
		{
			value.AddPurchase(count, lastTime, offerVersion);
		}
		else
		{
			_items.Add(productKey, new IAPHistoryItem(productKey, count, lastTime, offerVersion));
		}
	}

	private void Recalculate()
	{
		if (_items.Count > 0)
		{
			// With no items the value is left unchanged.
			LastPurchaseUnixTime = _items.Max((KeyValuePair<string, IAPHistoryItem> x) => x.Value.LastPurchaseUnixTime);
		}
	}
}
