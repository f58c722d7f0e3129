// Stand-in for the social share plugin (SocialShareManager): posting the game's screenshot (the last
// one ScreenShot_Camera took) to Facebook, Twitter or Instagram. No network and no apps: a share is
// kept (network and screenshot name, in order), printed and answered SHARE_SUCCESS at once; with no
// screenshot taken there is nothing to post: SHARE_FAILED. Reached through Instance, which creates
// the manager (kept across scene loads) on first use.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocialShareManager : MonoBehaviour
{
	private static SocialShareManager instance;

	private readonly List<string> shares = new List<string>();

	public static SocialShareManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject host = new GameObject("SocialShareManager");
				DontDestroyOnLoad(host);
				instance = host.AddComponent<SocialShareManager>();
			}
			return instance;
		}
	}

	public void ShareFacebook(Action<SHARE_RESULT> callback)
	{
		Share("Facebook", callback);
	}

	public void ShareTwitter(Action<SHARE_RESULT> callback)
	{
		Share("Twitter", callback);
	}

	public void ShareInstagram(Action<SHARE_RESULT> callback)
	{
		Share("Instagram", callback);
	}

	private void Share(string network, Action<SHARE_RESULT> callback)
	{
		Sprite screenShot = ScreenShot_Camera.Instance.GetScreenShotSprite;
		SHARE_RESULT result = screenShot == null ? SHARE_RESULT.SHARE_FAILED : SHARE_RESULT.SHARE_SUCCESS;
		if (result == SHARE_RESULT.SHARE_SUCCESS)
			shares.Add(network + ": " + screenShot.name);
		Console.WriteLine("[SocialShare] " + network + ": " + result + " (" + shares.Count + " shares)");
		if (callback != null)
			callback(result);
	}
}
