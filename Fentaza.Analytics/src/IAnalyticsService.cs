using System;
using System.Collections.Generic;

namespace Fentaza.Analytics
{
	/// <summary>
	/// Interface for Analytics calls for the game
	/// </summary>
	public interface IAnalyticsService
	{
		/// <summary>
		/// Raised on validate IAP.
		/// </summary>
		event EventHandler<AnalyticsResult> onValidateIAP;

		/// <summary>
		/// Init this instance.
		/// </summary>
		void Init();

		/// <summary>
		/// Sends the custom event.
		/// </summary>
		/// <param name="customEventName">Custom event name.</param>
		/// <param name="eventData">Event data.</param>
		void SendCustomEvent (string customEventName, Dictionary<string, object> eventData);

		/// <summary>
		/// Sends an IAP event.
		/// </summary>
		/// <param name="productId">Product identifier.</param>
		/// <param name="transactionId">Transaction identifier.</param>
		/// <param name="price">Price.</param>
		/// <param name="currency">Currency.</param>
		/// <param name="receipt">Receipt.</param>
		/// <param name="signature">Signature.</param>
		void SendIAPEvent (string productId, string transactionId, decimal price, string currency, 
			string receipt = null, string signature = null);

		/// <summary>
		/// Validates the IAP.
		/// </summary>
		/// <param name="productIdentifier">Product identifier.</param>
		/// <param name="transactionId">Transaction identifier.</param>
		/// <param name="price">Price.</param>
		/// <param name="currency">Currency.</param>
		/// <param name="receipt">Receipt.</param>
		/// <param name="signature">Signature.</param>
		void ValidateIAP (string productIdentifier, string transactionId, decimal price, string currency,
			string receipt = null, string signature = null);

		/// <summary>
		/// Starts the timed event.
		/// </summary>
		/// <param name="sessionEventName">Session event name.</param>
		void StartTimedEvent(string sessionEventName);

		/// <summary>
		/// Stops the timed event.
		/// </summary>
		/// <param name="sessionEventName">Session event name.</param>
		void StopTimedEvent (string sessionEventName);

		/// <summary>
		/// Clears the timed events.
		/// </summary>
		void ClearTimedEvents ();

		/// <summary>
		/// Resumes the game session.
		/// </summary>
		void ResumeGameSession ();

		/// <summary>
		/// Pauses the session.
		/// </summary>
		void PauseGameSession ();
	}
}
