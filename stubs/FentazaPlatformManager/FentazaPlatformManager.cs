// Stand-in for the Fentaza platform manager (FentazaPlatformManager): the game's door to the
// KadoSaku rewards platform (stand-in in stubs/KadoSaku). KSLogin signs in and raises the login
// event; achievements triggered on the platform are printed; the rewards page and the achievement list open
// the platform's view, which (nobody being there to close it) closes by itself after ViewSeconds of
// real time. Reached through Instance, which creates the manager (kept across scene loads) on first use.
using System;
using UnityEngine;
using KadoSaku.Api;

public class FentazaPlatformManager : MonoBehaviour
{
	private const float ViewSeconds = 1f;

	private static FentazaPlatformManager instance;

	private float viewTimeLeft;
	private bool isViewShown;

	public static FentazaPlatformManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject host = new GameObject("FentazaPlatformManager");
				DontDestroyOnLoad(host);
				instance = host.AddComponent<FentazaPlatformManager>();
			}
			return instance;
		}
	}

	public bool IsLoginPlatform
	{
		get { return KS.Authentication.IsLoggedIn; }
	}

	/// <summary>Signs in (raising the login event); already signed in, nothing changes.</summary>
	public void KSLogin()
	{
		if (KS.Authentication.IsLoggedIn)
		{
			Console.WriteLine("[FentazaPlatform] already signed in");
			return;
		}
		KS.Authentication.Login();
	}

	public void KSTriggerAchievement(string achievementID)
	{
		KS.TriggerAchievement(achievementID);
	}

	public void KSShowAchievementList()
	{
		ShowView("achievement list");
	}

	public void KSShowReward()
	{
		ShowView("rewards");
	}

	private void ShowView(string page)
	{
		Console.WriteLine("[FentazaPlatform] opens " + page);
		viewTimeLeft = ViewSeconds;
		if (!isViewShown)
		{
			isViewShown = true;
			KS.SetViewShown(true);
		}
	}

	void Update()
	{
		if (!isViewShown)
			return;
		viewTimeLeft -= Time.unscaledDeltaTime;
		if (viewTimeLeft <= 0f)
		{
			isViewShown = false;
			KS.SetViewShown(false);
		}
	}
}
