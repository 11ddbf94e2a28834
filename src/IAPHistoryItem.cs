/*
 * One product's aggregated purchase record, saved under short keys. AddPurchase merges a new
 * purchase into the record.
 */
using GameDevWare.Serialization;
using UnityEngine;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<IAPHistoryItem>))]
public class IAPHistoryItem
{
	[ExtendedDataMember("key")]
	public string ProductKey { get; private set; }

	[ExtendedDataMember("count")]
	public int PurchaseCount { get; private set; }

	[ExtendedDataMember("lasttime")]
	public int LastPurchaseUnixTime { get; private set; }

	[ExtendedDataMember("ov")]
	public int OfferVersion { get; private set; }

	public IAPHistoryItem()
	{
	}

	public IAPHistoryItem(string key, int count, int lasttime, int offerVersion)
	{
		ProductKey = key;
		PurchaseCount = count;
		LastPurchaseUnixTime = lasttime;
		OfferVersion = offerVersion;
	}

	/// <summary>
	/// Example: count 2, time 100 and version 1 merged with (1, 90, 3) give count 3, time 100 and
	/// version 3, because counts add up while time and version keep the maximum.
	/// </summary>
	public void AddPurchase(int count, int lastTime, int offerVersion)
	{
		PurchaseCount += count;
		LastPurchaseUnixTime = Mathf.Max(lastTime, LastPurchaseUnixTime);
		OfferVersion = Mathf.Max(OfferVersion, offerVersion);
	}
}
