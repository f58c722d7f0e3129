using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0, the splash: CT_SplashScreen (SPLASH_LOAD) with the disclaimer a new install must agree
/// to, and the object kept across loads: CT_GameManager with its six databases and their
/// TextAssets, the analytics, scene-change and rewarded-video handlers, the audio controller and
/// the debug overlay.
/// </summary>
public static class Scene_Splash
{
	public const string KeptObjectName = "GameManager";

	/// <summary>The game manager's inspector flag isFreshData (the start's --fresh-data).</summary>
	public static bool FreshData;

	public static void Build()
	{
		Wiring.MainCamera();

		// Loading this scene again keeps the one already there, so there is one game manager.
		if (CT_GameManager.Instance == null) BuildKeptObject();

		var canvas = Wiring.Canvas("Canvas");
		var splash = BuildSplash(canvas, "TAXI", GAME_SCENE_NAMES.SPLASH_LOAD);

		// The disclaimer starts hidden (inactive, scale and alpha 0); ShowThis brings it up.
		var disclaimerGo = Wiring.UI("Disclaimer", canvas);
		var window = Wiring.UI("Window", disclaimerGo);
		splash.disclaimer = Wiring.FadeScale(disclaimerGo, window);

		Wiring.Label("Title", window, "Disclaimer");
		Wiring.Label("Message", window, "This game is a work of fiction. Names, places and events in it are made up; drive safely in real life.");
		splash.btn_disclaimer = Wiring.Btn("BtnAgree", window, "I Agree");
	}

	/// <summary>The splash of scenes 0 and 1: a logo with its title, and CT_SplashScreen going on to redirect.</summary>
	internal static CT_SplashScreen BuildSplash(GameObject canvas, string title, GAME_SCENE_NAMES redirect)
	{
		var splashGo = Wiring.UI("Splash", canvas);
		var logo = Wiring.Child<Image>("Logo", splashGo);
		Wiring.Label("Title", logo.gameObject, title);

		var splash = splashGo.AddComponent<CT_SplashScreen>();
		splash.RedirectType = redirect;
		return splash;
	}

	static void BuildKeptObject()
	{
		var kept = Wiring.Obj(KeptObjectName);
		Object.DontDestroyOnLoad(kept);

		var manager = kept.AddComponent<CT_GameManager>();
		manager.isFreshData = FreshData;
		kept.AddComponent<CT_AnalyticsManager>();
		kept.AddComponent<CT_SceneLoader>();
		kept.AddComponent<CT_AdsManager>();
		manager.PlayerProgressData = Wiring.Data("PlayerProgressData.json");

		var db = Wiring.Obj("Database", kept);
		manager.Map_Database = db.AddComponent<CT_MapDatabase>();
		manager.Map_Database.sampleCityData = Wiring.Data("CityData.json");
		manager.CarSetting_Database = db.AddComponent<CT_CarSettingDatabase>();
		manager.CarSetting_Database.Data_BaseSetting = Wiring.Data("BaseSetting.json");
		manager.CarSetting_Database.Data_CarSetting = Wiring.Data("CarSetting.json");
		manager.Passanger_Database = db.AddComponent<CT_PassangerDatabase>();
		manager.Passanger_Database.Data_PassangerList = Wiring.Data("PassangerList.json");
		manager.IAP_Database = db.AddComponent<CT_IAP_Database>();
		manager.IAP_Database.Base_IAP_Data = Wiring.Data("IAP_Data.json");
		manager.Achievement_Data = db.AddComponent<CT_Achievement>();
		manager.Achievement_Data.Data_AchievementList = Wiring.Data("AchievementList.json");
		manager.Achievement_Data.Data_PassangerList = Wiring.Data("PassangerList.json");
		manager.VO_Database = db.AddComponent<CT_PassengerVoDatabase>();
		manager.VO_Database.Data_VoiceOver = Wiring.Data("VoiceOver.json");

		var audioGo = Wiring.Obj("AudioController", kept);
		var audio = audioGo.AddComponent<MC_AudioController>();
		audio.CustomAudio = audioGo.AddComponent<AudioSource>();

		BuildDebugOverlay(kept);
	}

	/// <summary>
	/// The overlay lists analytics events and game-view messages from every scene, so it is kept
	/// with the game manager. Its settings layer (build label, the button showing the list) opens
	/// with CT_Event.ShowDebugView; the list layer with that button.
	/// </summary>
	static void BuildDebugOverlay(GameObject kept)
	{
		var canvas = Wiring.Canvas("DebugCanvas", kept);
		var overlayGo = Wiring.UI("DebugOverlay", canvas);
		var overlay = overlayGo.AddComponent<CT_GAME_DEBUG_CONTROLLER>();

		var settings = Wiring.UI("layer_debug_settings", overlayGo);
		overlay.txt_build = Wiring.Label("txt_build", settings, "");
		overlay.btnShowAnalytic = Wiring.Btn("btnShowAnalytic", settings, "Analytics");
		settings.SetActive(false);

		var list = Wiring.UI("layer_debug_analytic", overlayGo);
		overlay.txt1 = Wiring.Label("txt1", list, "");
		overlay.txt2 = Wiring.Label("txt2", list, "");

		overlay.layer_debug_settings = settings;
		overlay.layer_debug_analytic = list;
	}
}
