using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The cash shop's products, by row: four coin packs, then Remove ads. A completed purchase grants
/// the row's coins (scaled by M like all cash) or sets "Ads" to .5234, which hides the Remove ads
/// row; completed or failed, the shop's buy buttons come back.
/// </summary>
public class PurchaseStoreController : IStoreListener
{
	static string[] ProductIDs = { "coins_5000", "coins_10500", "coins_16000", "coins_22500", "remove_ads" };
	static float[] Coins = { 5000, 10500, 16000, 22500 };
	static IStoreController Store;

	public static string GetProductIDByInt(int id)
	{
		return ProductIDs[id];
	}

	public static void BuyProductID(string productId)
	{
		if (Store == null)
		{
			Store = UnityPurchasing.Initialize(new PurchaseStoreController());
		}
		Store.InitiatePurchase(productId);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		int id = System.Array.IndexOf(ProductIDs, e.purchasedProduct.id);
		if (id == ProductIDs.Length - 1)
		{
			PlayerPrefs.SetFloat("Ads", .5234f);
		}
		else
		{
			Global_Controller.Cash += Coins[id] * Global_Controller.M;
			PlayerPrefs.SetFloat("Cash", Global_Controller.Cash);
		}
		PlayerPrefs.Save();
		Vehicle_Selector.waiting = false;
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("Purchase of " + product.id + " failed: " + reason);
		Vehicle_Selector.waiting = false;
	}
}
