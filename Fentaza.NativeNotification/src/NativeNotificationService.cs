/*
 * Adapts INativeNotificationService onto a platform scheduler: each call, including both
 * CreateNotification overloads, goes unchanged to the instance passed to the constructor, and its
 * result comes back as is.
 */
namespace Fentaza.NativeNotification
{
	using System;
	using System.Collections.Generic;
	using Fentaza.NativeNotification.Core;

	/// <summary>
	/// The game-facing notification service: hands every call on to the platform scheduler
	/// (INativeNotification) given by the caller; InitService initialises the scheduler.
	/// </summary>
	public class NativeNotificationService : INativeNotificationService
	{
		private readonly INativeNotification platform;

		public NativeNotificationService(INativeNotification platform)
		{
			this.platform = platform;
		}

		public void InitService()
		{
			platform.Init();
		}

		/// <summary>
		/// Both overloads pass id, title and text through unchanged and differ only in taking a
		/// float delay or a DateTime.
		/// </summary>
		public INativeNotificationResult CreateNotification(int id, string title, string text, float delaySeconds)
		{
			return platform.CreateNotification(id, title, text, delaySeconds);
		}

		public INativeNotificationResult CreateNotification(int id, string title, string text, DateTime time)
		{
			return platform.CreateNotification(id, title, text, time);
		}

		/// <summary>
		/// Takes the results returned by CreateNotification, so a batch can be built first and
		/// handed over in one call.
		/// </summary>
		public void Dispatch(IList<INativeNotificationResult> notifications)
		{
			platform.Dispatch(notifications);
		}

		public void CancelScheduledNotification(int id)
		{
			platform.CancelScheduledNotification(id);
		}

		public void CancelAllScheduledNotification()
		{
			platform.CancelAllScheduledNotification();
		}
	}
}
