using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One editable base setting row. The typed text is read back on save.
/// </summary>
public class CT_DebugValue : MonoBehaviour {

	public BASE_CAR_SETTING_NAMES current_setting_name;
	public Text txtName;
	public float current_value;
	public InputField inputVal;
	
	public void InitDebugValue(DH_CarBaseSetting debug_setting, BASE_CAR_SETTING_NAMES base_setting_name){		
		current_setting_name = base_setting_name;
		current_value = debug_setting.GetBaseSettingValue (current_setting_name);

		txtName.text = base_setting_name.ToString ();
		// The first fill shows no decimals. Later refreshes show one.
		inputVal.text = current_value.ToString ("F0");
	}

	public void UpdateDebugValue(DH_CarBaseSetting debug_setting){
		current_value = debug_setting.GetBaseSettingValue (current_setting_name);
		inputVal.text = current_value.ToString ("F1");
	}

	public float GetValue{
		get{
			// Empty or unparsable text yields 0, and saving writes that 0 into the base setting.
			float val = 0f;
			try{
				val = float.Parse(inputVal.text);
			}catch(Exception){
			}
			return val;
		}
	}
}
