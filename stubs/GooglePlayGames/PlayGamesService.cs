// Stand-in for the Google Play games services client that the game's GPGManager signs in through:
// sign-in, sign-out, achievement unlocks, the achievements view and a cloud save. No network: one
// instance is one device session; it starts signed out, and it keeps the unlocked achievement ids and
// the last saved game. Sign-in, unlock and cloud save answer on the next frame, as the service answers
// later; sign-in then succeeds. Each answer is printed.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
	public class PlayGamesService
	{
		private readonly List<string> unlockedAchievements = new List<string>();
		private string savedGame;

		public bool IsAuthenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			UnityEngine.Engine.Later(() => {
				IsAuthenticated = true;
				Console.WriteLine("[PlayGames] signed in");
				if (callback != null)
					callback(true);
			});
		}

		public void SignOut()
		{
			IsAuthenticated = false;
			Console.WriteLine("[PlayGames] signed out");
		}

		/// <summary>Unlocks an achievement for the signed-in player; signed out, it fails.</summary>
		public void UnlockAchievement(string achievementId, Action<bool> callback)
		{
			UnityEngine.Engine.Later(() => {
				bool ok = IsAuthenticated && !string.IsNullOrEmpty(achievementId);
				if (ok && !unlockedAchievements.Contains(achievementId))
					unlockedAchievements.Add(achievementId);
				Console.WriteLine("[PlayGames] unlock " + achievementId + (ok ? "" : " failed"));
				if (callback != null)
					callback(ok);
			});
		}

		/// <summary>The achievements view: prints the unlocked ids (signed out, it does not open).</summary>
		public void ShowAchievementsUI()
		{
			if (!IsAuthenticated)
			{
				Console.WriteLine("[PlayGames] achievements view needs sign-in");
				return;
			}
			Console.WriteLine("[PlayGames] achievements: " + (unlockedAchievements.Count == 0 ? "none" : string.Join(", ", unlockedAchievements)));
		}

		/// <summary>Keeps the saved game for the signed-in player; signed out, it fails.</summary>
		public void SaveGame(string data, Action<bool> callback)
		{
			UnityEngine.Engine.Later(() => {
				bool ok = IsAuthenticated;
				if (ok)
					savedGame = data;
				Console.WriteLine("[PlayGames] cloud save " + (ok ? (savedGame ?? "").Length + " chars" : "failed: signed out"));
				if (callback != null)
					callback(ok);
			});
		}
	}
}
