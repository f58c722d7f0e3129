using System;
using Newtonsoft.Json;
using GooglePlayGames;

/// <summary>
/// Google Play games: sign-in, achievements and cloud save, through the play games client. Every
/// sign-in or logout that completes raises CT_Event.OnConnectGPGS so the views waiting for it refresh.
/// An achievement reached while signed out is kept in CT_GameManager's pending list and leaves it once
/// unlocked.
/// </summary>
public class GPGManager : SingletonMonoBehaviour<GPGManager>
{
	private readonly PlayGamesService playGames = new PlayGamesService ();

	public bool Authenticated {
		get { return playGames.IsAuthenticated; }
	}

	/// <summary>
	/// onLogin runs only after a successful sign-in, before the connect event.
	/// </summary>
	public void GPGAuthenticate (Action onLogin)
	{
		playGames.Authenticate (delegate(bool success) {
			if (success && onLogin != null) {
				onLogin ();
			}
			CT_Event.OnConnectGPGS ();
		});
	}

	public void GPGLogout ()
	{
		playGames.SignOut ();
		CT_Event.OnConnectGPGS ();
	}

	public void GPGTriggerAchievement (string achievementID)
	{
		if (string.IsNullOrEmpty (achievementID)) {
			return;
		}

		if (!playGames.IsAuthenticated) {
			if (!CT_GameManager.Instance.LateGoogleAchievementsID.Contains (achievementID)) {
				CT_GameManager.Instance.AddLateAchievementID (achievementID);
			}
			return;
		}

		playGames.UnlockAchievement (achievementID, delegate(bool success) {
			if (success) {
				CT_GameManager.Instance.CheckLateAchievementID (achievementID);
			}
		});
	}

	public void GPGShowAchievementUI ()
	{
		playGames.ShowAchievementsUI ();
	}

	/// <summary>
	/// Saves the player's progress to the cloud; callback (may be null) gets whether it was saved.
	/// </summary>
	public void SaveToCloud (Action<bool> callback)
	{
		string progress = JsonConvert.SerializeObject (CT_GameManager.Instance.PlayerProgress);
		playGames.SaveGame (progress, callback);
	}
}
