using System;

namespace Fentaza.Analytics
{
	/// <summary>
	/// Event data raised by onReceiveConversion of IAppTracking and IAppTrackingService.
	/// </summary>
	public class AttributionResult : EventArgs
	{
	}
}
