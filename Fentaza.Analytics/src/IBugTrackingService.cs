namespace Fentaza.Analytics
{
	/// <summary>
	/// Interface for Handling From Crash Bug Reporting.
	/// </summary>
	public interface IBugTrackingService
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
