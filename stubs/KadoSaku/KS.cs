// Stand-in for the KadoSaku rewards platform SDK (namespace KadoSaku.Api): sign-in, the player's
// profile with its credits (reward points) and the platform's own views. No network: the session
// lives in this process and nothing is saved: a program starts signed out, so the auto-login after
// the platform start (Fentaza.Core.TTCore.Init) finds no session; FentazaPlatformManager.KSLogin signs in.
// Credits are kept here: 0 at the start, and each reward achievement triggered by a signed-in player
// adds the points that the platform's configuration gives its id (ConfigureAchievement, registered by
// the player at start as the platform's server is set up). EnginePlayer.Reset (a program restart)
// starts the session and credits afresh.
using System;
using System.Collections.Generic;

namespace KadoSaku.Api
{
	public interface IActionResult
	{
		bool IsSuccess { get; }
	}

	public interface IPlayerProfileResult : IActionResult
	{
		int Credits { get; }
	}

	public static class KS
	{
		private class ActionResult : IActionResult
		{
			public bool IsSuccess { get; set; }
		}

		private class PlayerProfileResult : IPlayerProfileResult
		{
			public bool IsSuccess { get; set; }
			public int Credits { get; set; }
		}

		private static bool loggedIn;
		private static int credits;
		private static readonly Dictionary<string, int> achievementCredits = new Dictionary<string, int>();

		static KS()
		{
			UnityEngine.EnginePlayer.Resetting += StartAfresh;
		}

		/// <summary>A program restart (EnginePlayer.Reset): a fresh device and account.</summary>
		private static void StartAfresh()
		{
			IsInitComplete = false;
			Authentication.IsLoggedIn = false;
			credits = 0;
		}

		public static bool IsInitComplete { get; private set; }

		/// <summary>Raised with true when a platform view opens and false when it closes.</summary>
		public static event Action<bool> onViewStateChangedEvent;

		/// <summary>Platform start, then the auto-login answers: signed in only if this run already signed in.</summary>
		internal static void CompleteInit()
		{
			IsInitComplete = true;
			Console.WriteLine("[KadoSaku] init complete");
			Authentication.CompleteAutoLogin();
		}

		internal static void SetViewShown(bool isViewShown)
		{
			Console.WriteLine("[KadoSaku] view " + (isViewShown ? "shown" : "closed"));
			if (onViewStateChangedEvent != null)
				onViewStateChangedEvent(isViewShown);
		}

		/// <summary>The platform's configuration: the credits that a reward achievement pays.</summary>
		public static void ConfigureAchievement(string achievementId, int points)
		{
			achievementCredits[achievementId] = points;
		}

		/// <summary>Credits the signed-in player with the achievement's points; an unknown id, or a signed-out player, gets nothing.</summary>
		internal static void TriggerAchievement(string achievementId)
		{
			int paid;
			if (!Authentication.IsLoggedIn || !achievementCredits.TryGetValue(achievementId ?? "", out paid))
				paid = 0;
			credits += paid;
			Console.WriteLine("[KadoSaku] achievement triggered " + achievementId + " (+" + paid + " credits)");
		}

		public static class Authentication
		{
			public static event Action<IActionResult> onLoginEvent;
			public static event Action<IActionResult> onAutoLoginCompleteEvent;

			internal static bool IsLoggedIn
			{
				get { return loggedIn; }
				set { loggedIn = value; }
			}

			internal static void CompleteAutoLogin()
			{
				Console.WriteLine("[KadoSaku] auto-login " + (IsLoggedIn ? "signed in" : "found no session"));
				if (onAutoLoginCompleteEvent != null)
					onAutoLoginCompleteEvent(new ActionResult { IsSuccess = IsLoggedIn });
			}

			internal static void Login()
			{
				IsLoggedIn = true;
				Console.WriteLine("[KadoSaku] signed in");
				if (onLoginEvent != null)
					onLoginEvent(new ActionResult { IsSuccess = true });
			}
		}

		public static class User
		{
			/// <summary>Answers the signed-in player's profile; signed out, the request fails.</summary>
			public static void UpdatePlayerProfile(Action<IPlayerProfileResult> callback)
			{
				bool signedIn = Authentication.IsLoggedIn;
				PlayerProfileResult result = new PlayerProfileResult { IsSuccess = signedIn, Credits = signedIn ? credits : 0 };
				Console.WriteLine("[KadoSaku] profile " + (signedIn ? "credits " + credits : "failed: signed out"));
				if (callback != null)
					callback(result);
			}
		}
	}
}
