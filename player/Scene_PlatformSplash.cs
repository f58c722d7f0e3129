using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 1, the platform splash: CT_SplashScreen (MAIN_MENU) starts the platform with the maker's
/// logo and sound, then sends a new player to GAME_PLAY and a returning one to MAIN_MENU.
/// </summary>
public static class Scene_PlatformSplash
{
	public static void Build()
	{
		Wiring.MainCamera();

		var canvas = Wiring.UI("Canvas");
		canvas.AddComponent<Canvas>();

		var splashGo = Wiring.UI("Splash", canvas);
		var logo = Wiring.Child<Image>("Logo", splashGo);
		Wiring.Label("Title", logo.gameObject, "FENTAZA");

		var splash = splashGo.AddComponent<CT_SplashScreen>();
		splash.RedirectType = GAME_SCENE_NAMES.MAIN_MENU;
	}
}
