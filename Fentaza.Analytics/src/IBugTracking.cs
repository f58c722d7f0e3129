namespace Fentaza.Analytics
{
	/// <summary>
	/// Interface for Handling From Crash Bug Reporting.
	/// 
	/// Developers are encourages to use the 
	/// BugTracking implementation for consistency across games.
	/// </summary>
	public interface IBugTracking
	{
		/// <summary>
		/// Inits this instance.
		/// </summary>
		void Init();

		/// <summary>
		/// Submits the custom event.
		/// </summary>
		/// <param name="description">Description.</param>
		void SubmitCustomEvent (string description=null); 
	}
}
