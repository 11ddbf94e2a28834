/*
 * A debug MonoBehaviour that draws a full-width "Test Subscription" button. When pressed, it buys
 * the product named by the first subscription part of the special events. The purchase result and
 * the subscription details from Unity Purchasing are added to a growing text, which is shown in a
 * label under the button and written to the log.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public class TestSubscription : MonoBehaviour
{
	/// <summary>
	/// Growing log text; each step appends one line and nothing ever clears it.
	/// </summary>
	private string _debug;

	private void Awake()
	{
		_debug = string.Format("...{0}", Environment.NewLine);
	}

	private void OnGUI()
	{
		// The button fills the top 50 pixels and the label fills the area below it.
		if (GUI.Button(new Rect(0f, 0f, Screen.width, 50f), "Test Subscription"))
		{
			Subscribe();
		}
		GUI.Label(new Rect(0f, 51f, Screen.width, Screen.height - 50f), _debug);
	}

	private void Subscribe()
	{
		string productKey = GetProductKey();
		// Returns null for an unknown key, which includes the empty key used when there are no
		// subscription parts.
		IIapProduct itemByProductKey = MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(productKey);
		if (itemByProductKey != null)
		{
			_debug += string.Format("Subscribe {0}{1}", productKey, Environment.NewLine);
			// BuyCallback receives the product and the transaction result.
			MonoSingleton<IapController>.Instance.BuyProductID(itemByProductKey, BuyCallback);
		}
		else
		{
			_debug += string.Format("Product not found! {0}{1}", productKey, Environment.NewLine);
			Debug.LogFormat("[Subscription]::: {0}", _debug);
		}
	}

	private string GetProductKey()
	{
		// Stays empty when there are no subscription parts.
		string result = string.Empty;
		var list = MonoSingleton<GameController>.Instance.SpecialEvents.GetParts<SubscriptionPart>().ToList();
		for (int i = 0; i < list.Count; i++)
		{
			// The loop ends after its first pass, so only the first part's current product id is
			// used.
			result = list[i].idProductCurrent;
			break;
		}
		return result;
	}

	private void BuyCallback(IIapProduct opProduct, TXN_RESULT opResult)
	{
		_debug += string.Format("Result {0}{1}", opResult.ToString(), Environment.NewLine);
		// Only mobile products have a store key to read subscription details from; any other
		// product just gets a note.
		IAPMobileProduct iAPMobileProduct = opProduct as IAPMobileProduct;
		if (iAPMobileProduct != null)
		{
			// The subscription details are built from the product's mobile key, and each getter
			// result is added as its own line.
			SubscriptionInfo subscriptionInfo = new SubscriptionInfo(iAPMobileProduct.MobileKey);
			_debug += string.Format("product id is: {0}{1}", subscriptionInfo.getProductId(), Environment.NewLine);
			_debug += string.Format("purchase date is: {0}{1}", subscriptionInfo.getPurchaseDate(), Environment.NewLine);
			_debug += string.Format("subscribed: {0}{1}", subscriptionInfo.isSubscribed(), Environment.NewLine);
			_debug += string.Format("subscription next billing date is: {0}{1}", subscriptionInfo.getExpireDate(), Environment.NewLine);
			_debug += string.Format("product is auto renewing? {0}{1}", subscriptionInfo.isAutoRenewing(), Environment.NewLine);
			_debug += string.Format("is expired?  {0}{1}", subscriptionInfo.isExpired(), Environment.NewLine);
			_debug += string.Format("subscription remaining valid time until next billing date is: {0}{1}", subscriptionInfo.getRemainingTime(), Environment.NewLine);
			_debug += string.Format("is this product in introductory price period? {0}{1}", subscriptionInfo.isIntroductoryPricePeriod(), Environment.NewLine);
			_debug += string.Format("the product introductory localized price is: {0}{1}", subscriptionInfo.getIntroductoryPrice(), Environment.NewLine);
			_debug += string.Format("the product introductory price period is: {0}{1}", subscriptionInfo.getIntroductoryPricePeriod(), Environment.NewLine);
			_debug += string.Format("the number of product introductory price period cycles is: {0}{1}", subscriptionInfo.getIntroductoryPricePeriodCycles(), Environment.NewLine);
		}
		else
		{
			_debug += string.Format("Use MobilePlatform!{0}", Environment.NewLine);
		}
		// The whole text so far is logged each time, not just this result.
		Debug.LogFormat("[Subscription]::: {0}", _debug);
	}
}
