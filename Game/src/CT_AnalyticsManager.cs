using System.Collections.Generic;
using UnityEngine;
using Fentaza.Analytics;

/// <summary>
/// Sends every CT_Event.PushAnalytic through the Analytics implementation, with the enum name as
/// the event name, and hands it on to the debug overlay. Lives on the object kept across loads, so
/// events from every scene are sent.
/// </summary>
public class CT_AnalyticsManager : MonoBehaviour {

	public IAnalyticsService Service;
	public IAnalytics GameAnalytics;

	void Awake () {
		// The analytics server is outside the game; here its stand-in receives the events.
		Service = new AnalyticsServiceStandIn ();
		GameAnalytics = new Analytics (Service);
		GameAnalytics.Init ();
	}

	void OnEnable () {
		CT_Event.OnAnalyticE += OnAnalytic;
	}

	void OnDisable () {
		CT_Event.OnAnalyticE -= OnAnalytic;
	}

	void OnAnalytic (GAME_ANALYTIC analytic, Dictionary<string, object> custom_data)
	{
		// Many events are pushed without data (null); the overlay lists every entry, so it gets an
		// empty dictionary instead.
		Dictionary<string, object> eventData = custom_data ?? new Dictionary<string, object> ();

		GameAnalytics.SendCustomEvent (analytic.ToString (), eventData);
		CT_Event.DebugAnalytic (analytic.ToString (), eventData);
	}
}
