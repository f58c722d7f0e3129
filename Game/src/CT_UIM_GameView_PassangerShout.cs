/*
 * Shows the current passenger's portrait and speech bubble in the game view, driven by two events:
 * passenger init stores the new passenger, fare and mission type, and passenger shout chooses a
 * portrait and dialog line for a voice state. A taxi request that comes right after an arrival is
 * delayed, so the previous passenger's arrival line can finish before the new passenger replaces
 * them. last_psgr_data keeps the previous passenger so the arrival line uses their voice cast even
 * after the next passenger is initialized. Two DOTween sequences hold the timing, and each is
 * killed before it is rebuilt so old callbacks cannot fire over new ones.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CT_UIM_GameView_PassangerShout : MonoBehaviour {
	public Image imgPassanger;
	public Text txtPassangerShout;
	public Text txtFare;
	
	public UI_ScrollerRect passanger_scroller;
	public UI_RectSizer shout_sizer;
	private Sequence show_dialog_seq;
	private Sequence wait_dialog_seq;

	public MISSION_TYPE current_mission_type;

	private VO_GAME_STATE last_psgr_vo;
	public DH_PassangerData last_psgr_data;
	public DH_PassangerData current_psgr_data;

	public string current_msg = string.Empty;
	public float timeToHide = 2.2f;

	void OnEnable(){
		CT_Event.OnInitPassengerE += CT_Event_OnInitPassengerE;
		CT_Event.OnPassengerShoutE += CT_Event_OnPassengerShoutE;
	}

	void OnDisable(){
		CT_Event.OnInitPassengerE -= CT_Event_OnInitPassengerE;
		CT_Event.OnPassengerShoutE -= CT_Event_OnPassengerShoutE;
	}

	public void CT_Event_OnInitPassengerE (DH_PassangerData passanger_data, float mission_fare, MISSION_TYPE mission_type)
	{
		UpdateFare (mission_fare);
		current_psgr_data = passanger_data;
		current_mission_type = mission_type;
	}

	public void CT_Event_OnPassengerShoutE (VO_GAME_STATE vo_state)
	{
		switch(vo_state){
			case VO_GAME_STATE.REQUEST_TAXI:
				// An arrival line is still on screen, so the passenger swap is queued; otherwise
				// the portrait is hidden at once and the new passenger shows straight away.
				if(last_psgr_vo == VO_GAME_STATE.ON_ARRIVED){
					WaitAndShowDialog(vo_state);
				}
				else{
					passanger_scroller.InstantHide();
					// Recorded here so a later ON_ARRIVED shout speaks with this passenger's voice
					// cast.
					last_psgr_data = current_psgr_data;
					ShowPassanger();
					DoPassengerDialog (vo_state);
				}
				// Runs on both branches, so every taxi request adds the passenger's image name.
				CT_Event.AddPassengerList(current_psgr_data.GetImageName);
				break;
			default:
				// Cancels a queued delayed request so its dialog cannot fire later and overwrite
				// this one.
				if(wait_dialog_seq != null && wait_dialog_seq.IsActive()){
					wait_dialog_seq.Kill();
				}
				DoPassengerDialog (vo_state);
				break;
		}
		// Remembered only to choose the branch on the next REQUEST_TAXI.
		last_psgr_vo = vo_state;
	}

	/// <summary>
	/// Timeline relative to the call, with timeToHide 2.2: the arrival bubble hides at 2.2 (set by
	/// DoPassengerDialog), the portrait hides at 2.55, the new portrait shows at 2.9 and its dialog
	/// starts at 3.3. The arrival dialog already running took its own target passenger when it
	/// started, so reassigning last_psgr_data here does not change that line.
	/// </summary>
	private void WaitAndShowDialog(VO_GAME_STATE vo_state){
		last_psgr_data = current_psgr_data;

		if(wait_dialog_seq != null && wait_dialog_seq.IsActive()){
			wait_dialog_seq.Kill();
		}

		wait_dialog_seq = DOTween.Sequence ();
		wait_dialog_seq.InsertCallback (timeToHide+0.35f, HidePassanger);
		
		wait_dialog_seq.InsertCallback (timeToHide+0.7f,	()=>{
			UpdatePassengerPic (vo_state);
			ShowPassanger();
		});
		

		wait_dialog_seq.InsertCallback (timeToHide+1.1f, ()=>{
			DoPassengerDialog (vo_state);
		});
	}

	/// <summary>
	/// Resets the bubble, then types the line in over 0.3s after a 0.2s delay, plays the voice at
	/// the same moment, and hides the bubble at timeToHide.
	/// </summary>
	private void DoPassengerDialog(VO_GAME_STATE vo_state){
		UpdatePassengerPic (vo_state);

		txtPassangerShout.text = string.Empty;
		current_msg = string.Empty;
		

		var dialog_content = vo_state.ToString();
		if(show_dialog_seq != null && show_dialog_seq.IsActive()){
			show_dialog_seq.Kill();
		}
		show_dialog_seq = DOTween.Sequence();
		
		shout_sizer.ShowThis();


		DH_PassangerData targetData;
		// By arrival time current_psgr_data may already hold the next passenger, so the stored
		// previous one is used.
		if (vo_state == VO_GAME_STATE.ON_ARRIVED) {
			targetData = last_psgr_data;
		} else {
			targetData = current_psgr_data;
		}
		dialog_content = CT_GameManager.Instance.VO_Database.GetRandomVO(targetData.vo_cast, vo_state);
		
		// Tweening a string from empty to dialog_content reveals it character by character, and
		// OnUpdate copies each step into the text field.
		show_dialog_seq.InsertCallback (0.2f, () => {	DOTween.To(()=> current_msg, x=> current_msg = x, dialog_content, 0.3f).
													SetEase(Ease.Linear).OnUpdate(()=>{
															txtPassangerShout.text = current_msg;
													});

											CT_Event.PlayVoiceOver(targetData.vo_cast, vo_state, dialog_content);

													});

		show_dialog_seq.InsertCallback (timeToHide, ()=> {

				shout_sizer.HideThis();
		
			});
	}

	public void HideThis(){
		if(show_dialog_seq != null && show_dialog_seq.IsActive()){
			show_dialog_seq.Kill();
		}
		
		if(wait_dialog_seq != null && wait_dialog_seq.IsActive()){
			wait_dialog_seq.Kill();
		}

		shout_sizer.HideThis();
		passanger_scroller.HideThis();
	}

	/// <summary>
	/// The emotion chooses the folder and the voice state chooses the image. REQUEST_TAXI uses the
	/// mysterious image, and all other states use the real one. For example, MAD loads "Passanger
	/// Photos/Mad/" plus the image name. Only current_psgr_data is read, even for ON_ARRIVED.
	/// </summary>
	private void UpdatePassengerPic(VO_GAME_STATE vo_type){
		PASSENGER_EMOTION emotion;
		string photo_name;
		switch(vo_type){
			case VO_GAME_STATE.REQUEST_TAXI:
				emotion = PASSENGER_EMOTION.Casual;
				photo_name = current_psgr_data.GetMysteriousName;
				break;
			case VO_GAME_STATE.ON_PICKED_UP:
				emotion = PASSENGER_EMOTION.Casual;
				photo_name = current_psgr_data.GetImageName;
				break;
			case VO_GAME_STATE.MAD:
				emotion = PASSENGER_EMOTION.Mad;
				photo_name = current_psgr_data.GetImageName;
				break;
			case VO_GAME_STATE.ON_ARRIVED:
				emotion = PASSENGER_EMOTION.Happy;
				photo_name = current_psgr_data.GetImageName;
				break;
			default:
				emotion = PASSENGER_EMOTION.Casual;
				photo_name = current_psgr_data.GetImageName;
				break;
		}

		string full_path = "Passanger Photos/" + emotion.ToString() + "/" + photo_name;
		imgPassanger.sprite = Resources.Load<Sprite>(full_path);
	}

	public void UpdateFare(float mission_fare){
		// Two decimals, e.g. 12.5 shows as "12.50".
		txtFare.text = mission_fare.ToString("F2");
	}

	public void ShowPassanger(){
		passanger_scroller.ShowThis();
	}

	public void HidePassanger(){
		passanger_scroller.HideThis();
	}
}

[System.Serializable]
public class DH_PassengerVO{
	public string Request;
	public string Pick_Up;
	public string Mad;
	public string Arrived;
	
	public DH_PassengerVO(){
	}
	
}
