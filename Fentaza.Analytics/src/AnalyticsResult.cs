using System;

namespace Fentaza.Analytics
{
	/// <summary>
	/// Event data raised by IAnalyticsService.onValidateIAP.
	/// </summary>
	public class AnalyticsResult : EventArgs
	{
	}
}
