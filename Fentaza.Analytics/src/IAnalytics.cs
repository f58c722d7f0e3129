using System.Collections.Generic;

namespace Fentaza.Analytics
{
	/// <summary>
	/// Interface for Analytics calls for the game.
	/// 
	/// Developers are encourages to use the 
	/// Analytics implementation for consistency across games.
	/// </summary>
	public interface IAnalytics
	{
		/// <summary>
		/// Inits this instance.
		/// </summary>
		void Init ();
		
		/// <summary>
		/// Sends the custom event.
		/// </summary>
		/// <param name="customEventName">Custom event name.</param>
		/// <param name="eventData">Event data.</param>
		void SendCustomEvent (string customEventName, Dictionary<string, object> eventData);
		
		/// <summary>
		/// Starts the timed event.
		/// </summary>
		/// <param name="timedEventName">Timed event name.</param>
		void StartTimedEvent(string timedEventName);

		/// <summary>
		/// Stops the timed event.
		/// </summary>
		/// <param name="timedEventName">Timed event name.</param>
		void StopTimedEvent (string timedEventName);

		/// <summary>
		/// Clears all currently running timed events.
		/// </summary>
		void ClearTimedEvents ();

		/// <summary>
		/// Pauses the current session.
		/// </summary>
		void PauseSession ();

		/// <summary>
		/// Resumes the current session.
		/// </summary>
		void ResumeSession ();
	}
}
