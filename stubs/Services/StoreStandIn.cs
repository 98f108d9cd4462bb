// Stand-in for the Google Play billing store behind Unity IAP (namespace Stores, imported by the Android build): answers unpaid unless a test sets PayNextPurchase.
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Stores
{
	public static class StoreStandIn
	{
		// Set by a test only: the next purchase is paid (then it turns false again). Otherwise every purchase ends unpaid.
		public static bool PayNextPurchase;

		public static string PackageName = "com.renrevia.exithero";

		public class Purchase
		{
			public string OrderId;
			public string ProductId;
			public string PackageName;
			public string Token;
		}

		// The store's catalogue: Google Play SKU -> title and price.
		internal static readonly Dictionary<string, string[]> Catalogue = new Dictionary<string, string[]>
		{
			{ "key_50_pack", new[] { "50 Keys", "$0.99" } },
			{ "key_100_pack", new[] { "100 Keys", "$1.99" } },
			{ "key_300_pack", new[] { "300 Keys", "$4.99" } },
			{ "unlock_all", new[] { "Unlock All Characters", "$9.99" } },
			{ "remove_ad_save", new[] { "Remove Ads", "$2.99" } },
			{ "special_character", new[] { "Special Character", "$1.99" } },
		};

		static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		static readonly Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase>();

		// Google's record of a paid purchase, looked up by the receipt-validation server.
		public static Purchase FindPurchase(string token)
		{
			Purchase p;
			return token != null && purchases.TryGetValue(token, out p) ? p : null;
		}

		// Takes the pay switch; when it was on, records a paid purchase and returns its Unity IAP receipt (Google Play form), else null.
		internal static string TryPay(string sku)
		{
			if (!PayNextPurchase)
			{
				return null;
			}
			PayNextPurchase = false;
			int n = purchases.Count + 1;
			Purchase p = new Purchase
			{
				OrderId = "GPA.0000-0000-0000-" + n.ToString("D5"),
				ProductId = sku,
				PackageName = PackageName,
				Token = "token-" + Guid.NewGuid().ToString("N"),
			};
			purchases[p.Token] = p;

			string inner = JsonSerializer.Serialize(new
			{
				orderId = p.OrderId,
				packageName = p.PackageName,
				productId = p.ProductId,
				purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
				purchaseState = 0,
				purchaseToken = p.Token,
			}, options);
			string payload = JsonSerializer.Serialize(new { json = inner, signature = "stand-in-signature" }, options);
			return JsonSerializer.Serialize(new { Store = "GooglePlay", TransactionID = p.OrderId, Payload = payload }, options);
		}
	}
}
