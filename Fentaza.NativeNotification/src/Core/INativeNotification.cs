/*
 * Contract for creating delayed or timed notifications, dispatching them in batches, and
 * cancelling scheduled ones by id or all together.
 */
namespace Fentaza.NativeNotification.Core
{
	using System.Collections.Generic;

	public interface INativeNotification
	{
		void Init();
		INativeNotificationResult CreateNotification(int id, string title, string text, float delaySeconds);
		INativeNotificationResult CreateNotification(int id, string title, string text, System.DateTime time);
		/// <summary>
		/// Each result's DelayType tells a delay in seconds apart from a fixed time.
		/// </summary>
		void Dispatch(IList<INativeNotificationResult> notifications);
		void CancelScheduledNotification(int id);
		void CancelAllScheduledNotification();
	}
}
