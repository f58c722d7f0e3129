// Stand-in for the game-facing billing manager (IAPManager) over the store stand-in in TTIAP.cs.
// It answers unpaid: PurchaseIAP calls back IAP_FAILED and RestorePurchase finds no item, unless a
// test's own call (SetPaidForTest) marked the product as paid. The store's price list comes from the
// network: here it holds only the prices registered with RegisterLocalPrice (by the player or a test);
// IAPLocalPrice answers "" for a product without one.
// Reached through Instance, which creates the manager (kept across scene loads) on first use.
using System;
using System.Collections.Generic;
using UnityEngine;
using Fentaza.IAP;

public class IAPManager : MonoBehaviour
{
	private static IAPManager instance;
	private static readonly Dictionary<string, string> LocalPrices = new Dictionary<string, string>();

	static IAPManager()
	{
		EnginePlayer.Resetting += LocalPrices.Clear;
	}

	public static IAPManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject host = new GameObject("IAPManager");
				DontDestroyOnLoad(host);
				instance = host.AddComponent<IAPManager>();
			}
			return instance;
		}
	}

	/// <summary>For tests only: the player has paid for this product.</summary>
	public static void SetPaidForTest(string productId)
	{
		if (!TTIAP.PaidProducts.Contains(productId))
			TTIAP.PaidProducts.Add(productId);
	}

	/// <summary>Registration point: the store's local price text for a product.</summary>
	public static void RegisterLocalPrice(string productId, string localPrice)
	{
		LocalPrices[productId] = localPrice;
	}

	public void PurchaseIAP(string productId, Action<IAP_RESULT> callback)
	{
		IAP_RESULT result = TTIAP.PaidProducts.Contains(productId) ? IAP_RESULT.IAP_SUCCESS : IAP_RESULT.IAP_FAILED;
		Console.WriteLine("[IAPManager] purchase " + productId + ": " + result);
		if (callback != null)
			callback(result);
	}

	public string IAPLocalPrice(string productId)
	{
		string price;
		return LocalPrices.TryGetValue(productId, out price) ? price : "";
	}

	public void RestorePurchase()
	{
		TTIAP.RestorePurchase(null);
	}
}
