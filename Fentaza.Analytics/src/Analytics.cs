using System.Collections.Generic;

namespace Fentaza.Analytics
{
	/// <summary>
	/// The Analytics implementation of IAnalytics: every call is handed on to the
	/// IAnalyticsService given by the caller. Events always reach the service with a
	/// dictionary (an empty one when the game sends none).
	/// </summary>
	public class Analytics : IAnalytics
	{
		private readonly IAnalyticsService service;

		/// <summary>
		/// Creates the analytics over the service that receives the calls.
		/// </summary>
		/// <param name="service">Analytics service.</param>
		public Analytics (IAnalyticsService service)
		{
			this.service = service;
		}

		public void Init ()
		{
			service.Init ();
		}

		public void SendCustomEvent (string customEventName, Dictionary<string, object> eventData)
		{
			service.SendCustomEvent (customEventName, eventData ?? new Dictionary<string, object> ());
		}

		public void StartTimedEvent (string timedEventName)
		{
			service.StartTimedEvent (timedEventName);
		}

		public void StopTimedEvent (string timedEventName)
		{
			service.StopTimedEvent (timedEventName);
		}

		public void ClearTimedEvents ()
		{
			service.ClearTimedEvents ();
		}

		public void PauseSession ()
		{
			service.PauseGameSession ();
		}

		public void ResumeSession ()
		{
			service.ResumeGameSession ();
		}
	}
}
