/*
 * Debug panel for the running mission. Three UI_ValueSliders change the global time and fare
 * constants and the mission's urgency level. After each change the held mission recomputes itself
 * with SetMission, and its time, fare and distance are shown to one decimal. Get copies the
 * controller's current mission into the panel and Set assigns it back; both do nothing without a
 * game controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class CT_DebugView_MissionSetting : MonoBehaviour {

	public Button btnGetMission;
	public Button btnSetMission;
	public UI_ValueSlider DS_Time;
	public UI_ValueSlider DS_Fare;
	public UI_ValueSlider DS_Urgency;

	public Text txtCurrentTime;
	public Text txtCurrentFare;
	public Text txtCurrentDistance;

	public CT_Mission debug_mission_data;

	void Start () {

		btnGetMission.onClick.AddListener (GetCurrentMission);
		btnSetMission.onClick.AddListener (SetCurrentMission);

		DS_Time.Initialize ( 0, 3, OnTimeChanged);
		DS_Fare.Initialize (0f, 3, OnFareChanged);
		DS_Urgency.Initialize (0f, 3, OnUrgencyChanged);

		// Start from the current global constants and an urgency of 1.
		DS_Time.SetValue (GameParam.TIME_CONSTANT);
		DS_Fare.SetValue (GameParam.FARE_CONSTANT);
		DS_Urgency.SetValue (1f);

		UpdateViews ();
	}

	public void GetCurrentMission(){
		if (CT_Controller.Instance) {
			debug_mission_data = CT_Controller.Instance.ControllerMission.current_mission;
			UpdateViews ();
		}
	}

	void SetCurrentMission(){
		if (CT_Controller.Instance) {
			CT_Controller.Instance.ControllerMission.current_mission = debug_mission_data;
		}
	}

	void OnTimeChanged(float val){
		// This constant is global, not part of the held mission.
		GameParam.TIME_CONSTANT = val;
		if (debug_mission_data != null) {
			debug_mission_data.SetMission ();
		}
		UpdateViews ();
	}

	void OnFareChanged(float val){
		GameParam.FARE_CONSTANT = val;
		if (debug_mission_data != null) {
			debug_mission_data.SetMission ();	
		}
		UpdateViews ();
	}

	void OnUrgencyChanged(float val){
		debug_mission_data.urgency_level = val;
		if (debug_mission_data != null) {
			debug_mission_data.SetMission ();
		}
		UpdateViews ();
	}

	void UpdateViews(){
		txtCurrentTime.text = debug_mission_data.missionTime.ToString ("F1");
		txtCurrentFare.text = debug_mission_data.missionFare.ToString ("F1");
		txtCurrentDistance.text = debug_mission_data.missionDistance.ToString ("F1");
	}
}
