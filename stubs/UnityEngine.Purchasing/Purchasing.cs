// Stand-in for the in-app billing plug-in (UnityEngine.Purchasing): products answer with plain prices,
// every purchase comes back unpaid unless a test calls UnityPurchasing.ApproveNextPurchase().
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		public bool availableToPurchase { get; internal set; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id)
		{
			return all.Find(p => p.definition.id == id);
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			definitions.Add(new ProductDefinition { id = id, type = type });
			return this;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		public PurchaseEventArgs(Product product)
		{
			purchasedProduct = product;
		}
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

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public static class UnityPurchasing
	{
		private static bool approveNext;

		// Stand-in only: the next InitiatePurchase is paid (goes to ProcessPurchase). Only tests call this.
		public static void ApproveNextPurchase()
		{
			approveNext = true;
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new StoreStandIn(listener);
			for (int i = 0; i < builder.definitions.Count; i++)
			{
				// The prices are made up from each product's position ("$0.99", "$1.99", ...),
				// unlike the store, which returns each product's localized price.
				var meta = new ProductMetadata { localizedPriceString = "$" + i + ".99" };
				store.products.all.Add(new Product { definition = builder.definitions[i], metadata = meta, availableToPurchase = true });
			}
			Console.Out.WriteLine("[store] initializing " + builder.definitions.Count + " products");
			// OnInitializeFailed is never called here, whereas the real store can fail to
			// initialize.
			Engine.NextFrame(() => listener.OnInitialized(store, store));
		}

		internal static bool TakeApproval()
		{
			bool approved = approveNext;
			approveNext = false;
			return approved;
		}
	}

	internal class StoreStandIn : IStoreController, IExtensionProvider, IAppleExtensions
	{
		private readonly IStoreListener listener;

		public ProductCollection products { get; } = new ProductCollection();

		public StoreStandIn(IStoreListener listener)
		{
			this.listener = listener;
		}

		public void InitiatePurchase(Product product)
		{
			bool paid = UnityPurchasing.TakeApproval();
			Console.Out.WriteLine("[store] purchase " + product.definition.id + " " + product.metadata.localizedPriceString);
			Engine.NextFrame(() =>
			{
				if (paid)
				{
					Console.Out.WriteLine("[store] purchase " + product.definition.id + " paid");
					// The Pending or Complete result is ignored here, unlike Unity IAP, which
					// keeps a Pending purchase until ConfirmPendingPurchase and delivers it again.
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				}
				else
				{
					Console.Out.WriteLine("[store] purchase " + product.definition.id + " failed: payment declined");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			});
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return this is T extension ? extension : default(T);
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			Console.Out.WriteLine("[store] restore: nothing restored");
			// Always reports false with nothing restored, whereas the real store restores past
			// purchases through ProcessPurchase.
			Engine.NextFrame(() => callback(false));
		}
	}
}
