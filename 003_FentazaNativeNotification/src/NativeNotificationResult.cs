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
}
