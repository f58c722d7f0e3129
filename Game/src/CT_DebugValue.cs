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
		// The whole value is shown here and on refresh, so saving it unchanged keeps a fractional
		// setting.
		inputVal.text = current_value.ToString ();
	}

	public void UpdateDebugValue(DH_CarBaseSetting debug_setting){
		current_value = debug_setting.GetBaseSettingValue (current_setting_name);
		inputVal.text = current_value.ToString ();
	}

	public float GetValue{
		get{
			// Empty or unparsable text yields the value loaded into the row, so saving keeps it.
			float val = current_value;
			try{
				val = float.Parse(inputVal.text);
			}catch(Exception){
			}
			return val;
		}
	}
}
