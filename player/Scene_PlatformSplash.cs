/// <summary>
/// Scene 1, the platform splash: CT_SplashScreen (MAIN_MENU) starts the platform with the maker's
/// logo and sound, then sends a new player to GAME_PLAY and a returning one to MAIN_MENU.
/// </summary>
public static class Scene_PlatformSplash
{
	public static void Build()
	{
		Wiring.MainCamera();

		Scene_Splash.BuildSplash(Wiring.Canvas("Canvas"), "FENTAZA", GAME_SCENE_NAMES.MAIN_MENU);
	}
}
