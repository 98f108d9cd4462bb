// Stand-in for Unity IAP (UnityEngine.Purchasing, UnityEngine.Purchasing.Security) on the Google Play store: products from the builder, purchases through Stores.StoreStandIn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Services;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}
	}

	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
			{
				byStore[store] = id;
			}
		}

		internal string For(string store)
		{
			string id;
			return byStore.TryGetValue(store, out id) ? id : null;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return byStore.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			// The modules passed in are ignored, and every builder targets Google Play ids.
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// Only the GooglePlay id is used, whatever the platform, falling back to the product
			// id when none is given; Unity IAP picks the id of the store it runs on.
			string storeId = storeIDs != null ? storeIDs.For(GooglePlay.Name) : null;
			products.Add(new ProductDefinition(id, storeId ?? id, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		internal ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}

		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }
	}

	public class ProductMetadata
	{
		internal ProductMetadata(string title, string price)
		{
			localizedTitle = title;
			localizedPriceString = price;
		}

		public string localizedTitle { get; private set; }
		public string localizedPriceString { get; private set; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition, ProductMetadata metadata, bool available)
		{
			this.definition = definition;
			this.metadata = metadata;
			availableToPurchase = available;
		}

		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; private set; }
		public string receipt { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
	}

	public class ProductCollection
	{
		readonly Product[] products;

		internal ProductCollection(Product[] products)
		{
			this.products = products;
		}

		public Product[] all { get { return products; } }

		public Product WithID(string id)
		{
			return products.FirstOrDefault(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product)
		{
			purchasedProduct = product;
		}

		public Product purchasedProduct { get; private set; }
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public static class UnityPurchasing
	{
		// Answers on the next frame, as the store does: OnInitialized with the registered products (those the store sells are available).
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			List<Product> products = new List<Product>();
			foreach (ProductDefinition d in builder.products)
			{
				string[] item;
				bool sold = Stores.StoreStandIn.Catalogue.TryGetValue(d.storeSpecificId, out item);
				products.Add(new Product(d, new ProductMetadata(sold ? item[0] : "", sold ? item[1] : ""), sold));
			}
			ServiceLog.Write("[IAP] Initialize " + products.Count + " products: " + string.Join(", ", products.Select(p => p.definition.id)));
			StoreController controller = new StoreController(listener, new ProductCollection(products.ToArray()));
			// OnInitialized is called even when no product is sold; in that case Unity IAP calls
			// OnInitializeFailed with NoProductsAvailable.
			Later.Frames(1, () => listener.OnInitialized(controller, controller));
		}
	}

	class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;

		public StoreController(IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			this.products = products;
		}

		public ProductCollection products { get; private set; }

		public void InitiatePurchase(Product product)
		{
			string name = "InitiatePurchase " + product.definition.id + " (" + product.definition.storeSpecificId + ")";
			if (!product.availableToPurchase)
			{
				ServiceLog.Write("[IAP] " + name + " -> unavailable");
				Later.Frames(1, () => listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
				return;
			}
			string receipt = Stores.StoreStandIn.TryPay(product.definition.storeSpecificId);
			if (receipt == null)
			{
				ServiceLog.Write("[IAP] " + name + " -> unpaid");
				Later.Frames(1, () => listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled));
				return;
			}
			ServiceLog.Write("[IAP] " + name + " -> paid");
			product.receipt = receipt;
			// The PurchaseProcessingResult that ProcessPurchase returns is ignored, so a Pending
			// answer is never delivered again, as Unity IAP would deliver it.
			Later.Frames(1, () => listener.ProcessPurchase(new PurchaseEventArgs(product)));
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return (T)(object)this;
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			ServiceLog.Write("[IAP] RestoreTransactions -> not an Apple store");
			Later.Frames(1, () => callback(false));
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception
	{
	}
}
