// Stand-in for the crash/bug-report server behind the Fentaza.Analytics library (Fentaza.Analytics.IBugTrackingService).
// No network: it keeps the reports it receives and prints each one.
using System;
using System.Collections.Generic;

namespace Fentaza.Analytics
{
	public class BugTrackingServiceStandIn : IBugTrackingService
	{
		/// <summary>Submitted reports, in order (a report without description is kept as "").</summary>
		public readonly List<string> Reports = new List<string>();

		public bool IsInitialized { get; private set; }

		public void Init()
		{
			IsInitialized = true;
			Console.WriteLine("[BugTrackingService] init");
		}

		public void SubmitCustomEvent(string description = null)
		{
			string report = description ?? "";
			Reports.Add(report);
			Console.WriteLine("[BugTrackingService] report #" + Reports.Count + ": " + report);
		}
	}
}
