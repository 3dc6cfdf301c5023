// Stand-in for the Google Play billing plug-in: it answers unpaid. A purchase fails with an error unless a test's own call has set the next one to succeed; consume succeeds only for an owned purchase; queryInventory lists owned purchases.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string orderId { get; set; }

		public string productId { get; set; }
	}

	public class GoogleSkuInfo
	{
		public string productId { get; set; }
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
#pragma warning disable CS0414 // billing is always supported and queries never fail here
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
#pragma warning restore CS0414
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void Reset()
		{
			billingSupportedEvent = null;
			billingNotSupportedEvent = null;
			queryInventorySucceededEvent = null;
			queryInventoryFailedEvent = null;
			purchaseSucceededEvent = null;
			purchaseFailedEvent = null;
			consumePurchaseSucceededEvent = null;
			consumePurchaseFailedEvent = null;
		}

		internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void QueryInventorySucceeded(List<GooglePurchase> p) { queryInventorySucceededEvent?.Invoke(p, new List<GoogleSkuInfo>()); }
		internal static void PurchaseSucceeded(GooglePurchase p) { purchaseSucceededEvent?.Invoke(p); }
		internal static void PurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error, 6); }
		internal static void ConsumeSucceeded(GooglePurchase p) { consumePurchaseSucceededEvent?.Invoke(p); }
		internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}

	public static class GoogleIAB
	{
		static readonly List<GooglePurchase> owned = new List<GooglePurchase>();
		static bool nextPurchaseSucceeds;
		static int orders;

		internal static void Reset()
		{
			owned.Clear();
			nextPurchaseSucceeds = false;
			orders = 0;
			GoogleIABManager.Reset();
		}

		/// <summary>For tests only: the next purchase is paid.</summary>
		public static void SetNextPurchaseSucceedsForTest() { nextPurchaseSucceeds = true; }

		/// <summary>
		/// The key is ignored and billingSupportedEvent always fires on the next frame. The plug-in
		/// raises billingNotSupportedEvent when billing is unavailable.
		/// </summary>
		public static void init(string publicKey) { Player.NextFrame(GoogleIABManager.BillingSupported); }

		public static void setAutoVerifySignatures(bool shouldVerify) { }

		public static void unbindService() { }

		public static void purchaseProduct(string sku)
		{
			Console.WriteLine("[billing] purchase " + sku);
			if (owned.Any(p => p.productId == sku)) Player.NextFrame(() => GoogleIABManager.PurchaseFailed("Unable to buy item (response: 7:Item Already Owned)"));
			else if (!nextPurchaseSucceeds) Player.NextFrame(() => GoogleIABManager.PurchaseFailed("Unable to buy item (response: 3:Billing Unavailable)"));
			else
			{
				nextPurchaseSucceeds = false;
				GooglePurchase purchase = new GooglePurchase { orderId = "order." + ++orders, productId = sku };
				owned.Add(purchase);
				Player.NextFrame(() => GoogleIABManager.PurchaseSucceeded(purchase));
			}
		}

		public static void consumeProduct(string sku)
		{
			GooglePurchase purchase = owned.FirstOrDefault(p => p.productId == sku);
			Console.WriteLine("[billing] consume " + sku + (purchase == null ? ": not owned" : ""));
			owned.Remove(purchase);
			if (purchase == null) Player.NextFrame(() => GoogleIABManager.ConsumeFailed("Item not owned: " + sku));
			else Player.NextFrame(() => GoogleIABManager.ConsumeSucceeded(purchase));
		}

		public static void queryInventory(string[] skus)
		{
			List<GooglePurchase> found = owned.Where(p => skus.Contains(p.productId)).ToList();
			Player.NextFrame(() => GoogleIABManager.QueryInventorySucceeded(found));
		}
	}
}
