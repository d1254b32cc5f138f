// Stand-ins for the Google and Amazon billing SDKs, which are not on these machines. They print
// what they were asked and answer unpaid: a purchase raises the failed event, and no store hands
// out a paid purchase. The events are plain delegates, so that only a test's own call can raise a
// paid answer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
		public override string ToString() => "purchase " + productId;
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public override string ToString() => "sku " + productId;
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Console.WriteLine(obj is System.Collections.IEnumerable list ? string.Join(", ", list.Cast<object>()) : obj);
		}
	}

	public static class GoogleIABManager
	{
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, purchaseFailedEvent, consumePurchaseFailedEvent;
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
	}

	public static class GoogleIAB
	{
		public static void init(string publicKey)
		{
			Console.WriteLine("Google billing: init " + publicKey);
			// billingSupportedEvent is raised inside init, before init returns, whereas the real
			// SDK answers later, once the store replies.
			GoogleIABManager.billingSupportedEvent?.Invoke();
		}
		public static void queryInventory(string[] skus)
		{
			Console.WriteLine("Google billing: query inventory " + string.Join(" ", skus));
			// The inventory always lists no purchases and gives each sku by productId alone, with
			// none of the store's other details.
			GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
		}
		public static void purchaseProduct(string sku)
		{
			Console.WriteLine("Google billing: purchase " + sku);
			GoogleIABManager.purchaseFailedEvent?.Invoke("unpaid " + sku);
		}
		public static void consumeProduct(string sku)
		{
			Console.WriteLine("Google billing: consume " + sku);
			GoogleIABManager.consumePurchaseFailedEvent?.Invoke("not owned " + sku);
		}
	}
}

public class AmazonItem
{
	public string sku;
	public override string ToString() => "item " + sku;
}

public class AmazonReceipt
{
	public string sku;
	public override string ToString() => "receipt " + sku;
}

public static class AmazonIAPManager
{
	public static Action itemDataRequestFailedEvent, purchaseUpdatesRequestFailedEvent;
	public static Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static Action<string> purchaseFailedEvent, onGetUserIdResponseEvent;
	public static Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static Action<bool> onSdkAvailableEvent;
}

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] skus)
	{
		Log("item data request " + string.Join(" ", skus));
		AmazonIAPManager.itemDataRequestFinishedEvent?.Invoke(new List<string>(), skus.Select(s => new AmazonItem { sku = s }).ToList());
	}
	public static void initiatePurchaseRequest(string sku)
	{
		Log("purchase request " + sku);
		AmazonIAPManager.purchaseFailedEvent?.Invoke("unpaid " + sku);
	}
	public static void Log(string message) { Console.WriteLine("Amazon billing: " + message); }
}
