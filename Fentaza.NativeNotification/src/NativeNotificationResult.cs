namespace Fentaza.NativeNotification
{
	using System;

	/// <summary>
	/// A scheduled notification; DelayType selects whether DelaySeconds or Time applies.
	/// </summary>
	public interface INativeNotificationResult
	{
		int Id { get; }
		string Title { get; }
		string Message { get; }
		float DelaySeconds { get; }
		DateTime Time { get; }
		NotificationDelayType DelayType { get; }
		float GetDispatchDelay();
	}

	public enum NotificationDelayType
	{
		DELAY_SECONDS,
		ON_TIME
	}

	/// <summary>
	/// A notification made by CreateNotification: either a delay in seconds or a time of day.
	/// </summary>
	public class NativeNotificationResult : INativeNotificationResult
	{
		public int Id { get; private set; }
		public string Title { get; private set; }
		public string Message { get; private set; }
		public float DelaySeconds { get; private set; }
		public DateTime Time { get; private set; }
		public NotificationDelayType DelayType { get; private set; }

		public NativeNotificationResult(int id, string title, string message, float delaySeconds)
		{
			Id = id;
			Title = title;
			Message = message;
			DelaySeconds = delaySeconds;
			DelayType = NotificationDelayType.DELAY_SECONDS;
		}

		public NativeNotificationResult(int id, string title, string message, DateTime time)
		{
			Id = id;
			Title = title;
			Message = message;
			Time = time;
			DelayType = NotificationDelayType.ON_TIME;
		}

		/// <summary>
		/// Seconds from now until the notification is shown: DelaySeconds, or the time left until
		/// Time, both taken in UTC whatever Time's Kind (an unspecified Kind counts as local). A
		/// time already past (or a negative delay) dispatches at once: 0.
		/// </summary>
		public float GetDispatchDelay()
		{
			double seconds = DelayType == NotificationDelayType.ON_TIME
				? (Time.ToUniversalTime() - DateTime.UtcNow).TotalSeconds
				: DelaySeconds;
			return (float)Math.Max(0d, seconds);
		}
	}
}
