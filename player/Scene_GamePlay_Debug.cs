using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The debug window in the GAME_PLAY scene, built under the game canvas:
///
///   DebugSetting            CT_UI_Animator_DebugSetting, CT_DebugManager, the four views, CT_DebugAds
///     BtnDebug              opens the window (loads the debug data, stops time); again saves and resumes
///     CheatEnabler          CT_CheatEnabler's button (eight quick taps show the overlay in development builds)
///     Bg, TitleLine, Tabs   the window's background, title line and the four tab buttons
///     Window                the window: the ad tests and the four tab windows
///       BaseCarSetting      one CT_DebugValue row per BASE_CAR_SETTING_NAMES ("List/Value_000"...), Save
///       CurrentCarSetting   one CT_DebugSlider row per CAR_SETTING_NAMES ("List/Slider_000"...), Original, Last, Set, Save
///       PlayerProgress      CT_InputValue rows Cash, Gold, Reputation, Car, Achievement, Collection; unlock all
///       MissionSetting      UI_ValueSlider rows Time, Fare, Urgency; the running leg's time, fare and distance
///
/// The scripts are on DebugSetting, which stays active, because the window calls them before its
/// parts are first shown (Awake and Start must have run, as for the scene's active objects); the
/// parts the animators show start hidden. The analytics overlay that lists the window's messages is
/// the one kept with the game manager (Scene_Splash). Typing into a field is `call PATH/Input set_text V`,
/// dragging a slider `call PATH/Slider set_value V`.
/// </summary>
public static class Scene_GamePlay_Debug
{
	public static void Build(GameObject canvas)
	{
		var root = Wiring.UI("DebugSetting", canvas);
		var animator = root.AddComponent<CT_UI_Animator_DebugSetting>();
		var manager = root.AddComponent<CT_DebugManager>();
		animator.debug_manager = manager;
		animator.btnDebugView = Wiring.Btn("BtnDebug", root, "Debug");

		var cheat = Wiring.Btn("CheatEnabler", root);
		cheat.gameObject.AddComponent<CT_CheatEnabler>().btn_enabler = cheat;

		animator.bg_fader = Wiring.ImageFader("Bg", root, 0.8f);

		animator.line_title = Wiring.Scroller("TitleLine", root, new Vector2(0f, 300f), new Vector2(0f, 600f));
		manager.txtDebugTitle = Wiring.Label("Title", animator.line_title.gameObject, "Debug");
		manager.txtGameVersion = Wiring.Label("Version", animator.line_title.gameObject, "");

		animator.line_tabs = Wiring.Scroller("Tabs", root, new Vector2(0f, 240f), new Vector2(0f, 600f));
		var tabs = animator.line_tabs.gameObject;
		manager.btnTab_BaseCarSetting = Wiring.Btn("BtnBaseCarSetting", tabs, "Base Car");
		manager.btnTab_CurrentCarSetting = Wiring.Btn("BtnCurrentCarSetting", tabs, "Current Car");
		manager.btnTab_MapSetting = Wiring.Btn("BtnPlayerProgress", tabs, "Player");
		manager.btnTab_MissionSetting = Wiring.Btn("BtnMissionSetting", tabs, "Mission");

		animator.windowAnimator = Wiring.FadeScale("Window", root);
		var window = animator.windowAnimator.gameObject;

		var ads = root.AddComponent<CT_DebugAds>();
		var adsRow = Wiring.UI("Ads", window);
		ads.btnDebugVideo = Wiring.Btn("BtnVideo", adsRow, "Test Video");
		ads.btnDebugInterstitial = Wiring.Btn("BtnInterstitial", adsRow, "Test Interstitial");

		manager.w_base_car_setting = Wiring.FadeScale("BaseCarSetting", window);
		manager.debug_base = BaseCarSetting(root, manager.w_base_car_setting.gameObject);
		manager.w_current_car_setting = Wiring.FadeScale("CurrentCarSetting", window);
		manager.debug_setting = CurrentCarSetting(root, manager.w_current_car_setting.gameObject);
		manager.w_current_player_progress = Wiring.FadeScale("PlayerProgress", window);
		PlayerData(root, manager.w_current_player_progress.gameObject);
		manager.w_mission_setting = Wiring.FadeScale("MissionSetting", window);
		manager.mission_setting = MissionSetting(root, manager.w_mission_setting.gameObject);
	}

	// ---- tab windows -----------------------------------------------------------------------

	static CT_DebugView_BaseCarSetting BaseCarSetting(GameObject root, GameObject panel)
	{
		var view = root.AddComponent<CT_DebugView_BaseCarSetting>();
		view.DebugValuePrefab = DebugValuePrefab();
		view.ListParent = (RectTransform)Wiring.UI("List", panel).transform;
		view.btnEditBaseCarSetting = Wiring.Btn("BtnSave", panel, "Save");
		return view;
	}

	public static CT_DebugView_CurrentCarSetting CurrentCarSetting(GameObject root, GameObject panel)
	{
		var view = root.AddComponent<CT_DebugView_CurrentCarSetting>();
		view.DebugCarSettingSlider = DebugSliderPrefab();
		view.ListParent = (RectTransform)Wiring.UI("List", panel).transform;
		view.btnGetOriginalSetting = Wiring.Btn("BtnOriginal", panel, "Original");
		view.btnGetLastSetting = Wiring.Btn("BtnLast", panel, "Last");
		view.btnSetCurrentSetting = Wiring.Btn("BtnSet", panel, "Set");
		view.btnSaveSetting = Wiring.Btn("BtnSave", panel, "Save");
		return view;
	}

	static CT_DebugView_PlayerData PlayerData(GameObject root, GameObject panel)
	{
		var view = root.AddComponent<CT_DebugView_PlayerData>();
		view.input_cash = InputRow("Cash", panel);
		view.input_gold = InputRow("Gold", panel);
		view.input_rep = InputRow("Reputation", panel);
		view.input_car = InputRow("Car", panel);
		view.input_achievement = InputRow("Achievement", panel);
		view.input_collections = InputRow("Collection", panel);
		view.btnUnlockCar = Wiring.Btn("BtnUnlockAllCars", panel, "Unlock All Cars");
		view.btnUnlockAchievemetn = Wiring.Btn("BtnUnlockAllAchievements", panel, "Unlock All Achievements");
		return view;
	}

	static CT_DebugView_MissionSetting MissionSetting(GameObject root, GameObject panel)
	{
		var view = root.AddComponent<CT_DebugView_MissionSetting>();
		view.btnGetMission = Wiring.Btn("BtnGet", panel, "Get Mission");
		view.btnSetMission = Wiring.Btn("BtnSet", panel, "Set Mission");
		view.DS_Time = ValueSlider("Time", panel);
		view.DS_Fare = ValueSlider("Fare", panel);
		view.DS_Urgency = ValueSlider("Urgency", panel);
		view.txtCurrentTime = Wiring.Label("CurrentTime", panel, "");
		view.txtCurrentFare = Wiring.Label("CurrentFare", panel, "");
		view.txtCurrentDistance = Wiring.Label("CurrentDistance", panel, "");
		return view;
	}

	// ---- rows --------------------------------------------------------------------------------

	/// <summary>A base setting row: its name and the field the value is typed in.</summary>
	static GameObject DebugValuePrefab()
	{
		var row = EnginePlayer.NewPrefab("DebugValue");
		var value = row.AddComponent<CT_DebugValue>();
		value.txtName = Wiring.Label("Name", row, "");
		value.inputVal = Wiring.Child<InputField>("Input", row);
		return row;
	}

	/// <summary>A car setting row: the select button, its name, the point, the real value and the slider.</summary>
	static GameObject DebugSliderPrefab()
	{
		var row = EnginePlayer.NewPrefab("DebugSlider");
		var slider = row.AddComponent<CT_DebugSlider>();
		slider.btnSelectDebug = Wiring.Btn("BtnSelect", row);
		slider.btnSelectDebug.image.color = GameParam.COLOR_DARK_GREY;
		slider.txtSliderName = Wiring.Label("Name", row, "");
		slider.txtSliderValue = Wiring.Label("Point", row, "");
		slider.txtRealValue = Wiring.Label("Value", row, "");
		slider.sliderBar = Wiring.Child<Slider>("Slider", row);
		return row;
	}

	static CT_InputValue InputRow(string name, GameObject panel)
	{
		var row = Wiring.UI(name, panel).AddComponent<CT_InputValue>();
		row.txtName = Wiring.Label("Name", row.gameObject, "");
		row.inputVal = Wiring.Child<InputField>("Input", row.gameObject);
		row.btnAdd = Wiring.Btn("BtnAdd", row.gameObject, "Add");
		return row;
	}

	static UI_ValueSlider ValueSlider(string name, GameObject panel)
	{
		var row = Wiring.UI(name, panel).AddComponent<UI_ValueSlider>();
		row.txtName = Wiring.Label("Name", row.gameObject, name);
		row.txtValue = Wiring.Label("Value", row.gameObject, "");
		row.sliderBar = Wiring.Child<Slider>("Slider", row.gameObject);
		return row;
	}
}
