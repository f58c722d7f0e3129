/*
 * Debug editor for the shared base car setting, with one text row per BASE_CAR_SETTING_NAMES
 * entry, filled from and written back to the database's BaseSetting. Initialize builds the rows on
 * its first call and refreshes them after that. The save button or SaveChanges writes every row
 * back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CT_DebugView_BaseCarSetting : MonoBehaviour {

	public bool isViewInitialized;

	public Button btnEditBaseCarSetting;

	public GameObject DebugValuePrefab;
	public RectTransform ListParent;

	public DH_CarBaseSetting DebugBaseSetting;
	[HideInInspector]
	public List<CT_DebugValue> ValueList;

	void Awake(){
		isViewInitialized = false;
	}

	public void Initialize(){
		if (isViewInitialized) {
			UpdateView();
		} else {
			GenerateView();
		}

	}

	void Start () {
		DebugBaseSetting = CT_GameManager.Instance.CarSetting_Database.BaseSetting;

		btnEditBaseCarSetting.onClick.AddListener (OnButtonSave);
	}

	void OnButtonSave(){
		CT_Event.PlayGameAudio (GameAudioTypes.SFX_BUTTON_01);
		SaveChanges ();
	}

	/// <summary>
	/// Does nothing until the rows exist. Then each row's typed value is set, or its loaded value
	/// if the text won't parse, and the setting is assigned back to the database.
	/// </summary>
	public void SaveChanges(){
		if (isViewInitialized) {
			//save value
			for(int i = 0 ; i < ValueList.Count; i++){
				DebugBaseSetting.SetBaseSettingValue (ValueList[i].current_setting_name, ValueList [i].GetValue);
			}

			CT_GameManager.Instance.CarSetting_Database.BaseSetting = DebugBaseSetting;
			Debug.Log ("<color=orange>SAVE DEBUG BASE CAR SETTING!!</color>");
		}
	}

	void GenerateView(){
		DebugBaseSetting = CT_GameManager.Instance.CarSetting_Database.BaseSetting;

		// The loop index is cast to the enum, so this relies on the enum values running from 0
		// without gaps.
		for(int i = 0; i < Enum.GetNames(typeof(BASE_CAR_SETTING_NAMES)).Length; i++){
			CreateDebugValue (i);
		}

		isViewInitialized = true;
	}

	/// <summary>
	/// Creates the debug value.
	/// </summary>
	/// <param name="index">Index by BASE_CAR_SETTING_NAMES</param>
	void CreateDebugValue(int index){
		GameObject w_Value = Instantiate (DebugValuePrefab, this.transform.position, Quaternion.identity);
		w_Value.transform.SetParent (ListParent);
		w_Value.transform.localScale = Vector3.one;
		w_Value.transform.localRotation = Quaternion.identity;
		// Index 7 gives "Value_007".
		w_Value.name = "Value_" + index.ToString ("000");

		CT_DebugValue valueItem = w_Value.GetComponent <CT_DebugValue> ();
		valueItem.InitDebugValue (DebugBaseSetting, (BASE_CAR_SETTING_NAMES)index);

		ValueList.Add (valueItem);
	}

	void UpdateView(){
		for (int i = 0; i < ValueList.Count; i++) {
			ValueList [i].UpdateDebugValue (DebugBaseSetting);
		} 
	}
}
