// Stand-in for Unity IAP (UnityEngine.Purchasing), the app store: it knows the products the game
// adds and answers every purchase unpaid. Only a test's own call (StoreController.pays) makes it pay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);
		void OnPurchaseFailed (Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T> () where T : IStoreExtension;
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions (Action<bool> callback);
	}

	public class ProductDefinition
	{
		public string id, storeSpecificId;
		public ProductType type;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;
	}

	public class ProductCollection
	{
		internal List<Product> all = new List<Product> ();
		public Product WithID (string id) { return all.FirstOrDefault (p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance () { return new StandardPurchasingModule (); }
	}

	public class ConfigurationBuilder
	{
		internal ProductCollection products = new ProductCollection ();
		public static ConfigurationBuilder Instance (StandardPurchasingModule module) { return new ConfigurationBuilder (); }

		public ConfigurationBuilder AddProduct (string id, ProductType type)
		{
			products.all.Add (new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new StoreController { listener = listener, products = builder.products };
			// OnInitialized is called at once, inside Initialize; real Unity IAP reports
			// initialization later, asynchronously.
			listener.OnInitialized (store, store);
		}
	}

	class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
	{
		/// <summary>Set only by a test: the store then takes the payment.</summary>
		internal static bool pays;
		internal IStoreListener listener;
		public ProductCollection products { get; set; }
		public T GetExtension<T> () where T : IStoreExtension { return (T)(object)this; }

		public void InitiatePurchase (Product product)
		{
			Console.WriteLine ("Store: purchase of '" + product.definition.id + "' " + (pays ? "paid" : "not paid"));
			if (pays)
				listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
			else
				listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
		}

		public void RestoreTransactions (Action<bool> callback)
		{
			Console.WriteLine ("Store: restore asked, nothing to restore");
			// This always reports success and replays no purchases, whereas a real store calls
			// ProcessPurchase for each restored product.
			callback (true);
		}
	}
}
