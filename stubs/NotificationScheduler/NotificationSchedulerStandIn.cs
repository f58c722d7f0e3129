// Stand-in for the device's local-notification scheduler behind the Fentaza.NativeNotification library
// (Fentaza.NativeNotification.Core.INativeNotification). Nothing is shown: it keeps what is
// scheduled (one notification per id; dispatching an id again replaces it), honours cancelling
// one id or all, and prints each change.
using System;
using System.Collections.Generic;

namespace Fentaza.NativeNotification.Core
{
	public class NotificationSchedulerStandIn : INativeNotification
	{
		private readonly List<INativeNotificationResult> scheduled = new List<INativeNotificationResult>();

		/// <summary>Notifications waiting on the device, in dispatch order.</summary>
		public IReadOnlyList<INativeNotificationResult> Scheduled { get { return scheduled; } }

		public bool IsInitialized { get; private set; }

		public void Init()
		{
			IsInitialized = true;
			Console.WriteLine("[NotificationScheduler] init");
		}

		public INativeNotificationResult CreateNotification(int id, string title, string text, float delaySeconds)
		{
			return new NativeNotificationResult(id, title, text, delaySeconds);
		}

		public INativeNotificationResult CreateNotification(int id, string title, string text, DateTime time)
		{
			return new NativeNotificationResult(id, title, text, time);
		}

		public void Dispatch(IList<INativeNotificationResult> notifications)
		{
			if (!IsInitialized)
				throw new InvalidOperationException("The notification scheduler is not initialised (call Init first).");
			foreach (INativeNotificationResult n in notifications)
			{
				scheduled.RemoveAll(s => s.Id == n.Id);
				scheduled.Add(n);
				Console.WriteLine("[NotificationScheduler] scheduled #" + n.Id + " \"" + n.Title + "\" in "
					+ n.GetDispatchDelay().ToString("F0") + " s");
			}
		}

		public void CancelScheduledNotification(int id)
		{
			int removed = scheduled.RemoveAll(s => s.Id == id);
			Console.WriteLine("[NotificationScheduler] cancelled #" + id + (removed == 0 ? " (none scheduled)" : ""));
		}

		public void CancelAllScheduledNotification()
		{
			Console.WriteLine("[NotificationScheduler] cancelled all (" + scheduled.Count + ")");
			scheduled.Clear();
		}
	}
}
