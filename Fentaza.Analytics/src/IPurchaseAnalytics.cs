using System;

namespace Fentaza.Analytics
{
	/// <summary>
	/// Interface for IAP and PurchaseAnalytics
	/// </summary>
	public interface IPurchaseAnalytics
	{
		/// <summary>
		/// Sends the IAP event.
		/// </summary>
		/// <param name="productId">Product identifier.</param>
		/// <param name="transactionId">Transaction identifier.</param>
		/// <param name="price">Price.</param>
		/// <param name="currency">Currency.</param>
		/// <param name="receipt">Receipt.</param>
		/// <param name="signature">Signature.</param>
		void SendIAPEvent (string productId, string transactionId, decimal price, string currency, string receipt, 
			string signature);

		/// <summary>
		/// Validates the IAP.
		/// </summary>
		/// <param name="productIdentifier">Product identifier.</param>
		/// <param name="transactionId">Transaction identifier.</param>
		/// <param name="price">Price.</param>
		/// <param name="currency">Currency.</param>
		/// <param name="receipt">Receipt.</param>
		/// <param name="signature">Signature.</param>
		/// <param name="callback">Callback.</param>
		void ValidateIAP (string productIdentifier, string transactionId, decimal price, string currency, string receipt,
			string signature, Action<bool, string> callback);
	}
}
