// Stand-in for the Fentaza billing SDK (Fentaza.IAP.TTIAP) and its store. No store is reachable:
// nothing is paid, so a purchase fails and a restore finds no item. Only a test's own call
// (IAPManager.SetPaidForTest) marks a product as paid; a paid product then buys and restores.
// EnginePlayer.Reset (a program restart) forgets what was marked.
using System;
using System.Collections.Generic;

namespace Fentaza.IAP
{
	/// <summary>What a restore answered: whether it ran, and the product ids found paid.</summary>
	public class RestoreResult
	{
		public bool IsSuccess { get; private set; }
		public List<string> ItemIds { get; private set; }

		internal RestoreResult(bool isSuccess, List<string> itemIds)
		{
			IsSuccess = isSuccess;
			ItemIds = itemIds;
		}
	}

	public static class TTIAP
	{
		internal static readonly List<string> PaidProducts = new List<string>();

		static TTIAP()
		{
			UnityEngine.EnginePlayer.Resetting += PaidProducts.Clear;
		}

		public static void RestorePurchase(Action<RestoreResult> callback)
		{
			List<string> found = new List<string>(PaidProducts);
			Console.WriteLine("[TTIAP] restore found " + (found.Count == 0 ? "no item" : string.Join(", ", found)));
			if (callback != null)
				callback(new RestoreResult(true, found));
		}
	}
}
