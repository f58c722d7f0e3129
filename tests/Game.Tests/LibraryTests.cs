using System;
using System.Collections.Generic;
using Fentaza.Analytics;
using Fentaza.NativeNotification;
using Fentaza.NativeNotification.Core;
using Xunit;

// The two libraries over their stand-in services.
public class LibraryTests
{
	[Fact]
	public void Analytics_EventSentThroughAnalytics_ReachesTheService_AndABugReportReachesItsService()
	{
		var service = new AnalyticsServiceStandIn();
		IAnalytics analytics = new Analytics(service);
		analytics.Init();

		analytics.SendCustomEvent("T03_START_PLAY", new Dictionary<string, object> { { "source", "FREE_CASH" } });
		analytics.PauseSession();

		Assert.True(service.IsInitialized);
		Assert.True(service.IsSessionPaused);
		// Assert.Single also proves that Init and PauseSession record no events of their own.
		var received = Assert.Single(service.Events);
		Assert.Equal("T03_START_PLAY", received.Name);
		Assert.Equal("FREE_CASH", received.Data["source"]);

		var bugService = new BugTrackingServiceStandIn();
		IBugTracking bugs = new BugTracking(bugService);
		bugs.Init();
		bugs.SubmitCustomEvent("car fell through the road");
		Assert.True(bugService.IsInitialized);
		Assert.Equal(new[] { "car fell through the road" }, bugService.Reports);
	}

	[Fact]
	public void Notification_SetForATime_GivesDispatchDelay_AndCancellingOneIdKeepsTheOthers()
	{
		var scheduler = new NotificationSchedulerStandIn();
		INativeNotificationService notifications = new NativeNotificationService(scheduler);
		notifications.InitService();

		INativeNotificationResult onTime = notifications.CreateNotification(1, "Taxi", "Your cab is ready", DateTime.Now.AddMinutes(10));
		Assert.Equal(NotificationDelayType.ON_TIME, onTime.DelayType);
		// Ten minutes ahead is 600 seconds; the lower bound leaves room for time passing between
		// DateTime.Now and the check.
		Assert.InRange(onTime.GetDispatchDelay(), 595f, 600f);
		// A time already past gives a delay of zero, not a negative one.
		Assert.Equal(0f, notifications.CreateNotification(4, "Late", "Past", DateTime.Now.AddMinutes(-1)).GetDispatchDelay());
		// A time given in UTC is an hour away whatever the machine's zone (here one seven hours ahead).
		string zone = Environment.GetEnvironmentVariable("TZ");
		try
		{
			Environment.SetEnvironmentVariable("TZ", "Asia/Jakarta");
			// TimeZoneInfo caches the local zone, so the cache is cleared after TZ changes and
			// again after it is restored, leaving later tests on the machine's own zone.
			TimeZoneInfo.ClearCachedData();
			Assert.InRange(notifications.CreateNotification(5, "Rush", "Hour", DateTime.UtcNow.AddHours(1)).GetDispatchDelay(), 3599f, 3600f);
		}
		finally
		{
			Environment.SetEnvironmentVariable("TZ", zone);
			TimeZoneInfo.ClearCachedData();
		}

		notifications.Dispatch(new List<INativeNotificationResult> {
			onTime,
			notifications.CreateNotification(2, "Free cash", "Come back", 30f),
			notifications.CreateNotification(3, "Daily", "Reward", 3600f)
		});
		// Cancelling by id removes only notification 2; the others stay scheduled in their
		// dispatch order.
		notifications.CancelScheduledNotification(2);

		Assert.Equal(new[] { 1, 3 }, new List<INativeNotificationResult>(scheduler.Scheduled).ConvertAll(n => n.Id));
		notifications.CancelAllScheduledNotification();
		Assert.Empty(scheduler.Scheduled);
	}
}
