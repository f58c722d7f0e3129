/*
 * Same create, dispatch and cancel members as the notification contract, with InitService as its
 * setup call.
 */
namespace Fentaza.NativeNotification.Core
{
	using System.Collections.Generic;

	public interface INativeNotificationService
	{
		void InitService();
		INativeNotificationResult CreateNotification(int id, string title, string text, float delaySeconds);
		/// <summary>
		/// NativeNotificationResult's DateTime constructor marks a result ON_TIME, and its float
		/// constructor marks it DELAY_SECONDS.
		/// </summary>
		INativeNotificationResult CreateNotification(int id, string title, string text, System.DateTime time);
		void Dispatch(IList<INativeNotificationResult> notifications);
		void CancelScheduledNotification(int id);
		void CancelAllScheduledNotification();
	}
}
