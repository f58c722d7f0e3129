using System;

namespace Fentaza.Analytics
{
	/// <summary>
	/// Interface for App Tracking and user acquisition attribution.
	/// </summary>
	public interface IAppTracking
	{
		/// <summary>
		/// Raised on User acquisition attribution response.
		/// </summary>
		event EventHandler<AttributionResult> onReceiveConversion;
	
		/// <summary>
		/// Init Tracking service.
		/// </summary>
		void Init();
	}
}
