/*
 * Debug overlay that opens and closes the settings layer each time the show-debug event fires.
 * While open, it prints analytic events and game-view debug messages into a two-line log, with
 * txt2 holding the newest entry and txt1 the one before. A separate button toggles the analytic
 * layer independently.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CT_GAME_DEBUG_CONTROLLER : MonoBehaviour {

	public bool isAnalyticDebugShow;
	public GameObject layer_debug_settings;
	public GameObject layer_debug_analytic;

	public Button btnShowAnalytic;
	public Text txt1;
	public Text txt2;

	public Text txt_build;

	private bool isDebugShowed;
	void OnEnable(){
		// Only the show event stays subscribed while enabled; the log handlers are added when the
		// overlay opens.
		CT_Event.ShowDebugViewE += OnShowDebug;
	}
	void OnDisable(){
		CT_Event.ShowDebugViewE -= OnShowDebug;
	}
	void OnDestroy(){
		// A layer shown when the overlay goes leaves no handler behind.
		CT_Event.OnDebugAnalyticE -= OnDebugAnalytic;
		CT_Event.OnDebugOnGameViewE -= CT_Event_OnDebugOnGameViewE;
	}

	void Start(){
		isDebugShowed = false;
		txt_build.text = GameParam.GAME_VERSION + " Debug Mode";

		isAnalyticDebugShow = false;
		txt1.text = string.Empty;
		txt2.text = string.Empty;

		layer_debug_analytic.SetActive (isAnalyticDebugShow);
		btnShowAnalytic.onClick.AddListener (() => {
			isAnalyticDebugShow = !isAnalyticDebugShow;
			layer_debug_analytic.SetActive (isAnalyticDebugShow);
		});
	}

	void OnShowDebug(){
		Debug.Log ("OnShowDebug");
		// The first event opens the overlay, since isDebugShowed starts false in Start.
		isDebugShowed = !isDebugShowed;
		if (isDebugShowed) {
			CT_Event.OnDebugAnalyticE += OnDebugAnalytic;
			CT_Event.OnDebugOnGameViewE += CT_Event_OnDebugOnGameViewE;
		} else {
			CT_Event.OnDebugAnalyticE -= OnDebugAnalytic;
			CT_Event.OnDebugOnGameViewE -= CT_Event_OnDebugOnGameViewE;
		}
		layer_debug_settings.SetActive (isDebugShowed);
	}

	void OnDebugAnalytic(string event_name, Dictionary<string, object> custom_data){
		string result = "<color=magenta>" + event_name + "</color>\n";
		foreach (KeyValuePair<string, object> item in custom_data) {
			result += item.Key + " : " + item.Value + "\n";
		}
		// The older entry moves up before the new one is written, so only the last two remain.
		txt1.text = txt2.text;
		txt2.text = result;
	}

	void CT_Event_OnDebugOnGameViewE (string msg)
	{
		string result = "<color=cyan>" + msg + "</color>\n";
		txt1.text = txt2.text;
		txt2.text = result;
	}
}
