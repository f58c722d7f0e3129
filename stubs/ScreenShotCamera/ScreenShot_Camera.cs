// Stand-in for the screenshot camera (ScreenShot_Camera) that captures the result view for sharing.
// Nothing renders here: TakeScreenShot makes a new blank sprite, numbered, which GetScreenShotSprite
// then returns (null before the first shot). Reached through Instance, which creates the camera
// (kept across scene loads) on first use.
using System;
using UnityEngine;

public class ScreenShot_Camera : MonoBehaviour
{
	private static ScreenShot_Camera instance;

	private Sprite screenShot;
	private int shotCount;

	public static ScreenShot_Camera Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject host = new GameObject("ScreenShot_Camera");
				DontDestroyOnLoad(host);
				instance = host.AddComponent<ScreenShot_Camera>();
			}
			return instance;
		}
	}

	public Sprite GetScreenShotSprite
	{
		get { return screenShot; }
	}

	public void TakeScreenShot()
	{
		shotCount++;
		screenShot = new Sprite();
		screenShot.name = "ScreenShot " + shotCount;
		Console.WriteLine("[ScreenShot_Camera] took " + screenShot.name);
	}
}
