/*
 * Tab bar of the debug settings panel. Each tab button plays the click sound, retitles the panel,
 * and shows one of four windows while hiding the other three. The manager also gives a single
 * place that loads or saves both car-setting views together. The mission view is refreshed from
 * the live mission only when its tab opens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CT_DebugManager : MonoBehaviour {

	public UI_FadeAndScalle w_base_car_setting;
	public UI_FadeAndScalle w_current_car_setting;
	public UI_FadeAndScalle w_current_player_progress;
	public UI_FadeAndScalle w_mission_setting;

	public Text txtDebugTitle;
	public Text txtGameVersion;
	public Button btnTab_BaseCarSetting;	
	public Button btnTab_CurrentCarSetting;
	public Button btnTab_MapSetting;
	public Button btnTab_MissionSetting;

	public CT_DebugView_BaseCarSetting debug_base;
	public CT_DebugView_CurrentCarSetting debug_setting;
	public CT_DebugView_MissionSetting mission_setting;


	void Start () {
		
		btnTab_BaseCarSetting.onClick.AddListener (OnTab_BaseCarSetting);
		btnTab_CurrentCarSetting.onClick.AddListener (OnTab_CurrentCarSetting);
		// The map tab button opens the player progress window.
		btnTab_MapSetting.onClick.AddListener (OnTab_PlayerProgress);
		btnTab_MissionSetting.onClick.AddListener (OnTab_MissionSetting);

	}

	public void OnTab_BaseCarSetting(){
		PlayButtonSound ();
		txtDebugTitle.text = "Debug Base Car Setting";
		// The version text is set only when this tab opens.
		txtGameVersion.text = GameParam.GAME_VERSION;

		w_base_car_setting.ShowThis();
		w_current_car_setting.HideThis ();
		w_current_player_progress.HideThis ();
		w_mission_setting.HideThis ();
	}

	void OnTab_CurrentCarSetting(){
		PlayButtonSound ();
		txtDebugTitle.text = "Debug Current Car Setting";

		w_base_car_setting.HideThis();
		w_current_car_setting.ShowThis();
		w_current_player_progress.HideThis ();
		w_mission_setting.HideThis ();
	}

	void OnTab_PlayerProgress(){
		PlayButtonSound ();
		txtDebugTitle.text = "Debug Player Progress";

		w_base_car_setting.HideThis();
		w_current_car_setting.HideThis ();
		w_current_player_progress.ShowThis ();
		w_mission_setting.HideThis ();
	}

	void OnTab_MissionSetting(){
		PlayButtonSound ();
		txtDebugTitle.text = "Debug Mission Setting";

		w_base_car_setting.HideThis();
		w_current_car_setting.HideThis ();
		w_current_player_progress.HideThis ();
		w_mission_setting.ShowThis ();
		// Pulls the live mission after the window is shown, so the window shows the mission being
		// played when a game controller exists.
		mission_setting.GetCurrentMission ();
	}

	void CloseAllWindow(){
		PlayButtonSound ();

		w_base_car_setting.HideThis();
		w_current_car_setting.HideThis ();
		w_current_player_progress.HideThis ();
		w_mission_setting.HideThis ();
	}

	/// <summary>
	/// On its first call each view builds its rows from the database; later calls refresh the rows
	/// that already exist.
	/// </summary>
	public void LoadDebugData(){
		debug_base.Initialize ();
		debug_setting.Initialize ();
	}

	/// <summary>
	/// Each view writes only once its rows exist, so saving before LoadDebugData does nothing.
	/// </summary>
	public void SaveDebugData(){
		debug_base.SaveChanges ();
		debug_setting.SaveChanges ();
	}

	void PlayButtonSound(){
		CT_Event.PlayGameAudio (GameAudioTypes.SFX_BUTTON_01);
	}
}
