// Stand-in for the analytics server behind the Fentaza.Analytics library (Fentaza.Analytics.IAnalyticsService).
// No network: it keeps every call it receives, in order, and prints each one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentaza.Analytics
{
	public class AnalyticsServiceStandIn : IAnalyticsService
	{
		/// <summary>One custom event as the service received it.</summary>
		public class ReceivedEvent
		{
			public string Name;
			public Dictionary<string, object> Data;
		}

		public event EventHandler<AnalyticsResult> onValidateIAP;

		/// <summary>Every call, as printed.</summary>
		public readonly List<string> Log = new List<string>();
		/// <summary>Custom events, in the order received.</summary>
		public readonly List<ReceivedEvent> Events = new List<ReceivedEvent>();
		/// <summary>Timed events started and not yet stopped or cleared.</summary>
		public readonly List<string> RunningTimedEvents = new List<string>();

		public bool IsInitialized { get; private set; }
		public bool IsSessionPaused { get; private set; }

		public void Init()
		{
			IsInitialized = true;
			Record("init");
		}

		public void SendCustomEvent(string customEventName, Dictionary<string, object> eventData)
		{
			Dictionary<string, object> copy = eventData == null
				? new Dictionary<string, object>()
				: new Dictionary<string, object>(eventData);
			Events.Add(new ReceivedEvent { Name = customEventName, Data = copy });
			Record("event " + customEventName + " " + Describe(copy));
		}

		public void SendIAPEvent(string productId, string transactionId, decimal price, string currency,
			string receipt = null, string signature = null)
		{
			Record("iap " + productId + " " + transactionId + " " + price + " " + currency);
		}

		public void ValidateIAP(string productIdentifier, string transactionId, decimal price, string currency,
			string receipt = null, string signature = null)
		{
			Record("validate iap " + productIdentifier + " " + transactionId + " " + price + " " + currency);
			if (onValidateIAP != null)
				onValidateIAP(this, new AnalyticsResult());
		}

		public void StartTimedEvent(string sessionEventName)
		{
			if (!RunningTimedEvents.Contains(sessionEventName))
				RunningTimedEvents.Add(sessionEventName);
			Record("timed event start " + sessionEventName);
		}

		public void StopTimedEvent(string sessionEventName)
		{
			bool wasRunning = RunningTimedEvents.Remove(sessionEventName);
			Record("timed event stop " + sessionEventName + (wasRunning ? "" : " (not running)"));
		}

		public void ClearTimedEvents()
		{
			Record("timed events cleared (" + RunningTimedEvents.Count + ")");
			RunningTimedEvents.Clear();
		}

		public void ResumeGameSession()
		{
			IsSessionPaused = false;
			Record("session resumed");
		}

		public void PauseGameSession()
		{
			IsSessionPaused = true;
			Record("session paused");
		}

		private void Record(string line)
		{
			Log.Add(line);
			Console.WriteLine("[AnalyticsService] " + line);
		}

		private static string Describe(Dictionary<string, object> data)
		{
			return "{" + string.Join(", ", data.Select(kv => kv.Key + "=" + kv.Value)) + "}";
		}
	}
}
