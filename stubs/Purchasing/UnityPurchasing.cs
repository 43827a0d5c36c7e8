// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initialises with the products the
// builder added and lists them, but no payment can be made here, so every purchase is answered
// unpaid through OnPurchaseFailed. Only a test's own call of DeliverPurchaseForTest makes the
// store hand a purchase to ProcessPurchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }
		public ProductDefinition(string id, ProductType type) { this.id = id; storeSpecificId = id; this.type = type; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get { return true; } }
		internal Product(ProductDefinition definition) { this.definition = definition; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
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

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static Store store;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			store = new Store(listener);
			foreach (ProductDefinition d in builder.products) store.products.all.Add(new Product(d));
			// This stub calls OnInitialized synchronously inside Initialize, unlike Unity IAP,
			// which initializes with the store asynchronously and calls back later.
			listener.OnInitialized(store, store);
		}

		/// <summary>Test hook: the store delivers a paid purchase of the product to its listener.</summary>
		public static PurchaseProcessingResult DeliverPurchaseForTest(string productId)
		{
			return store.listener.ProcessPurchase(new PurchaseEventArgs(store.products.WithID(productId)));
		}

		/// <summary>Products whose purchase was asked for, in order.</summary>
		public static IReadOnlyList<string> PurchasesAsked { get { return store == null ? new List<string>() : store.asked; } }

		class Store : IStoreController, IExtensionProvider
		{
			internal readonly IStoreListener listener;
			internal readonly List<string> asked = new List<string>();
			public ProductCollection products { get; } = new ProductCollection();
			public Store(IStoreListener listener) { this.listener = listener; }

			public void InitiatePurchase(Product product)
			{
				asked.Add(product.definition.id);
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
			}

			/// <summary>
			/// This stub returns null for every extension, unlike Unity IAP, where the store
			/// provides the requested extension.
			/// </summary>
			public T GetExtension<T>() where T : IStoreExtension { return default(T); }
		}
	}
}
