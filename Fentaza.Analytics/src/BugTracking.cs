namespace Fentaza.Analytics
{
	/// <summary>
	/// The BugTracking implementation of IBugTracking: hands Init and custom reports on to the
	/// IBugTrackingService given by the caller.
	/// </summary>
	public class BugTracking : IBugTracking
	{
		private readonly IBugTrackingService service;

		/// <summary>
		/// Creates the bug tracking over the service that receives the reports.
		/// </summary>
		/// <param name="service">Bug tracking service.</param>
		public BugTracking (IBugTrackingService service)
		{
			this.service = service;
		}

		public void Init ()
		{
			service.Init ();
		}

		public void SubmitCustomEvent (string description = null)
		{
			service.SubmitCustomEvent (description);
		}
	}
}
