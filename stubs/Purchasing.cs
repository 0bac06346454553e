// Stand-in for Unity's store API (UnityEngine.Purchasing): a billing stand-in. No store can be
// reached here, so every purchase is answered unpaid; only a test's own call (PaysForTest) can
// make it pay.
using System;

namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason { PaymentDeclined }

	public enum PurchaseProcessingResult { Complete }

	public class Product
	{
		public string id;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreListener
	{
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public static class UnityPurchasing
	{
		internal static bool PaysForTest;

		public static IStoreController Initialize(IStoreListener listener) { return new Store { listener = listener }; }

		class Store : IStoreController
		{
			internal IStoreListener listener;

			public void InitiatePurchase(string productId)
			{
				Product product = new Product { id = productId };
				if (PaysForTest)
				{
					Host.Print("store: " + productId + " paid");
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				}
				else
				{
					Host.Print("store: " + productId + " not paid");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}
		}
	}
}
