/*
 * Debug editor for the equipped car, built from one CT_DebugSlider per CAR_SETTING_NAMES entry. It
 * keeps two DH_CarSetting sets: DebugSettingPoint, which the sliders show in points, and
 * DebugSettingValue, the real settings handed to the car engine. Buttons reload the car's own
 * setting, restore the last applied one, apply the sliders to the live engine, or push the points
 * to the car-setting database. Arrow keys pick a row and step its value, and a car change also
 * applies the sliders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CT_DebugView_CurrentCarSetting : MonoBehaviour {

	public bool isViewInitialized;

	public Button btnGetOriginalSetting;
	public Button btnGetLastSetting;
	public Button btnSetCurrentSetting;
	public Button btnSaveSetting;	

	public GameObject DebugCarSettingSlider;
	public RectTransform ListParent;

	/// <summary>
	/// Index of the selected row. It equals the CAR_SETTING_NAMES value, since rows are created in
	/// enum order.
	/// </summary>
	public int activeDebugIndex;
	public CT_DebugSlider activeDebugSlider;
	/// <summary>
	/// The value the arrow keys step from, kept matched to the selected slider by
	/// OnSliderValueChanges.
	/// </summary>
	public float currentActiveValue;

	public DH_CarSetting DebugSettingPoint; //value from the custom car settings
	public DH_CarSetting DebugSettingValue;

	public DH_CarSetting LastDebugSettingPoint; //last value saved
	public DH_CarSetting LastDebugSettingValue;

	[HideInInspector]
	public List <CT_DebugSlider> CarSettingList;

	void Awake(){
		isViewInitialized = false;
	}

	void OnEnable(){
		// While this view is enabled, a car change runs SaveChanges with the current sliders.
		CT_Event.OnChangeCarE += OnChangeCarE;
	}
	void OnDisable(){
		CT_Event.OnChangeCarE -= OnChangeCarE;
	}




	void OnChangeCarE(){
		SaveChanges ();
	}

	void Start () {
		btnGetOriginalSetting.onClick.AddListener (GetOriginalCarSetting);
		btnGetLastSetting.onClick.AddListener (GetLastCarSetting);
		btnSetCurrentSetting.onClick.AddListener (OnButtonSave);
		btnSaveSetting.onClick.AddListener (SaveSettingToDatabase);
	}

	void GetOriginalCarSetting(){		
		DebugSettingPoint = CT_GameManager.Instance.GetCurrentCarData.GetCarSettingPoint;
		DebugSettingValue = CT_GameManager.Instance.GetCurrentCarData.GetCarSetting;
		// Only refreshes the sliders; the engine keeps its setting until SaveChanges runs.
		UpdateView ();
	}

	void GetLastCarSetting(){
		DebugSettingPoint = LastDebugSettingPoint;
		DebugSettingValue = LastDebugSettingValue;
		UpdateView ();
	}

	void OnButtonSave(){		
		CT_Event.PlayGameAudio (GameAudioTypes.SFX_BUTTON_01);
		// Runs before the last sets are recorded, so those sets hold the values just applied.
		SaveChanges ();
		//save last
		LastDebugSettingPoint = DebugSettingPoint;
		LastDebugSettingValue = DebugSettingValue;
	}


	void SaveSettingToDatabase(){
		for(int i = 0 ; i < CarSettingList.Count; i++){
			// Only the point set is updated and pushed, under the equipped car's index; the real
			// values and the engine are left unchanged.
			DebugSettingPoint.SetCustomSettingValue(CarSettingList[i].current_setting_name, CarSettingList[i].GetSliderValue);
		}
		CT_GameManager.Instance.CarSetting_Database.PushCarSetting (CT_GameManager.Instance.PlayerProgress.equiped_car_index, DebugSettingPoint);
	}

	public void Initialize(){
		if (isViewInitialized) {
			UpdateView();
		} else {
			GenerateView();
		}
	}

	public void SaveChanges(){
		//save to debug setting
		if (isViewInitialized) {
			Debug.Log ("<color=orange>SAVE DEBUG CURRENT CAR SETTING!!</color>");
			//save value
			for(int i = 0 ; i < CarSettingList.Count; i++){
				// Points come straight from the slider, while real values are mapped from the
				// point and setting ranges by GetRealValue.
				DebugSettingPoint.SetCustomSettingValue(CarSettingList[i].current_setting_name, CarSettingList[i].GetSliderValue);
				DebugSettingValue.SetCustomSettingValue (CarSettingList [i].current_setting_name, CarSettingList [i].GetRealValue);
			}
			//override the original setting with debug setting
			if (CT_Controller.Instance) {
				// Skipped when no game controller exists, so then only the debug sets change.
				CT_Controller.Instance.mMotor.car_engine.SetUpEngine (DebugSettingValue);
			}
		}
	}

	void UpdateView(){
		for (int i = 0; i < CarSettingList.Count; i++) {
			// Sliders are refreshed from the point set only; GetRealValue derives each real value
			// again.
			CarSettingList [i].UpdateSlider (DebugSettingPoint);
		} 
	}

	//during game play debug
	void GenerateView(){
		//custom setting generator
		DebugSettingPoint = CT_GameManager.Instance.GetCurrentCarData.GetCarSettingPoint;
		DebugSettingValue = CT_GameManager.Instance.GetCurrentCarData.GetCarSetting;
		//generate debug
		for(int i = 0; i < Enum.GetNames(typeof(CAR_SETTING_NAMES)).Length; i++){
			CreateDebugValue (i);
		}

		isViewInitialized = true;
	}

	void CreateDebugValue(int index){
		GameObject w_Slider = Instantiate (DebugCarSettingSlider, this.transform.position, Quaternion.identity);
		w_Slider.transform.SetParent (ListParent);
		w_Slider.transform.localScale = Vector3.one;
		w_Slider.transform.localRotation = Quaternion.identity;
		w_Slider.name = "Slider_" + index.ToString ("000");

		CT_DebugSlider sliderItem = w_Slider.GetComponent <CT_DebugSlider> ();
		sliderItem.InitSlider ((CAR_SETTING_NAMES)index, DebugSettingPoint, this);

		CarSettingList.Add (sliderItem);
	}

	public void OnSelectDebugSlider(int index){
		activeDebugIndex = index;
		activeDebugSlider = CarSettingList [index];
		// Arrow-key stepping starts from the row's current value.
		currentActiveValue = activeDebugSlider.GetSliderValue;

		for (int i = 0; i < CarSettingList.Count; i++) {
			if (i == index) {
				CarSettingList [i].SetAsSelected (true);
			} else {
				CarSettingList [i].SetAsSelected (false);
			}
		}
	}

	public void OnSliderValueChanges(CT_DebugSlider child, float newVal){
		// Moves on rows that aren't selected are ignored here.
		if(activeDebugSlider == child){
			currentActiveValue = newVal;
		}
	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.LeftArrow) && activeDebugSlider != null){
			// Steps by 0.1 point and clamps to the base range: a value 0.05 above MinPoint becomes
			// MinPoint.
			currentActiveValue -= 0.1f;
			if (currentActiveValue <= CT_GameManager.Instance.CarSetting_Database.BaseSetting.MinPoint) {
				currentActiveValue = CT_GameManager.Instance.CarSetting_Database.BaseSetting.MinPoint;
			}
			activeDebugSlider.SetSliderValue (currentActiveValue);
		}

		if(Input.GetKeyDown(KeyCode.RightArrow) && activeDebugSlider != null){
			currentActiveValue += 0.1f;
			if (currentActiveValue >= CT_GameManager.Instance.CarSetting_Database.BaseSetting.MaxPoint) {
				currentActiveValue = CT_GameManager.Instance.CarSetting_Database.BaseSetting.MaxPoint;
			}
			activeDebugSlider.SetSliderValue (currentActiveValue);
		}

		if(Input.GetKeyDown(KeyCode.UpArrow)){
			activeDebugIndex--;
			// Up from the first row wraps to the last, and Down from the last wraps to the first.
			if (activeDebugIndex < 0) {
				activeDebugIndex = CarSettingList.Count - 1;
			}
			OnSelectDebugSlider (activeDebugIndex);
		}

		if(Input.GetKeyDown(KeyCode.DownArrow)){
			activeDebugIndex++;
			if (activeDebugIndex >= CarSettingList.Count) {
				activeDebugIndex = 0;
			}
			OnSelectDebugSlider (activeDebugIndex);
		}
	}
}
