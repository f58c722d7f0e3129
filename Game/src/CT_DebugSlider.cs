/*
 * One row of the current-car debug list: a slider holding a setting in points, a text showing the
 * slider value, and an optional text showing the matching real setting. The parent view creates
 * the row with InitSlider, which fixes the setting, takes the point range from the base settings
 * and loads the value. Later the parent refreshes the row with UpdateSlider, or sets it from the
 * arrow keys with SetSliderValue. Clicks and slider moves are reported back to the parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class CT_DebugSlider : MonoBehaviour {

	CT_DebugView_CurrentCarSetting parent;

	public CAR_SETTING_NAMES current_setting_name;
	public Button btnSelectDebug;
	public Text txtSliderName;
	public Text txtSliderValue;
	public Text txtRealValue;
	public Slider sliderBar;

	//minimum max value
	float Min_Point;
	float Max_Point;

	//minimum max value of currecnt setting Point
	float Min_Setting;
	float Max_Setting;

	void Start () {
		btnSelectDebug.onClick.AddListener (OnDebugSelected);
	}

	public void InitSlider(CAR_SETTING_NAMES setting_name, DH_CarSetting car_setting, CT_DebugView_CurrentCarSetting par){
		parent = par;
		txtSliderName.text = setting_name.ToString();
		current_setting_name = setting_name;

		// The listener is added before UpdateSlider, so a value change made there already
		// refreshes the texts and reports to the parent.
		sliderBar.onValueChanged.AddListener (OnSliderValueChange);

		UpdateSlider (car_setting);
	}

	public void UpdateSlider(DH_CarSetting car_setting){
		//ini point
		InitPoint(current_setting_name);

		// The range must be set first, because a Unity slider clamps its value to
		// minValue..maxValue and a value outside the old range would be cut.
		sliderBar.value = car_setting.GetCustomSettingValue(current_setting_name);

		//display value
		UpdateRealValue();
	}

	void OnDebugSelected(){		
		// The enum value doubles as this row's list index in the parent, which holds because the
		// rows are created in enum order.
		parent.OnSelectDebugSlider ((int)current_setting_name);
	}

	public void SetAsSelected(bool val){
		if (val) {
			btnSelectDebug.image.color = GameParam.COLOR_ORANGE;
		} else {
			btnSelectDebug.image.color = GameParam.COLOR_DARK_GREY;
		}
	}

	public void SetSliderValue(float values){
		sliderBar.value = values;
		UpdateRealValue ();
	}

	void OnSliderValueChange(float values){
		UpdateRealValue();
		parent.OnSliderValueChanges (this, GetSliderValue);
	}
		
	void UpdateRealValue(){
		txtSliderValue.text = sliderBar.value.ToString("F1");
		// The real-value text is optional; a row without it shows only the point value.
		if (txtRealValue) {			
			txtRealValue.text = GetRealValue.ToString ("F1");
		}
	}

	/// <summary>
	/// GetSliderValue, real value of slider bar, both as point
	/// </summary>
	public float GetSliderValue{
		// Rounds to one decimal by going through text: 2.37 becomes "2.4" and then 2.4.
		get{
			string result = sliderBar.value.ToString("F1");
			return float.Parse(result);
		}
	}

	/// <summary>
	/// GetRealValue, return the custome actual setting, both are actual setting
	/// </summary>
	public float GetRealValue{
		// Passes the slider value, the point range and the setting range chosen in InitPoint to
		// CT_Utility.GetValueFromTwoRange, then rounds the result to one decimal the same way.
		get{
			string result = CT_Utility.GetValueFromTwoRange (
				sliderBar.value, 
				Min_Point, Max_Point, 
				Min_Setting, Max_Setting).ToString("F1");
			return float.Parse(result);
		}
	}

	DH_CarBaseSetting BaseSetting{
		get{
			return CT_GameManager.Instance.CarSetting_Database.BaseSetting;
		}
	}

	void InitPoint(CAR_SETTING_NAMES setting_name){
		Min_Point = BaseSetting.MinPoint;
		Max_Point = BaseSetting.MaxPoint;

		sliderBar.minValue = Min_Point;
		sliderBar.maxValue = Max_Point;

		// Min and max speed share one range; a name not listed here keeps the range it had before.
		switch (setting_name) {
		case CAR_SETTING_NAMES.Min_Speed:			
			Min_Setting = BaseSetting.MinSpeed;
			Max_Setting = BaseSetting.MaxSpeed;
			break;
		case CAR_SETTING_NAMES.Max_Speed:
			Min_Setting = BaseSetting.MinSpeed;
			Max_Setting = BaseSetting.MaxSpeed;
			break;
		case CAR_SETTING_NAMES.Turn_Degree:
			Min_Setting = BaseSetting.MinTurnDegree;
			Max_Setting = BaseSetting.MaxTurnDegree;
			break;
		case CAR_SETTING_NAMES.Acceleration:
			Min_Setting = BaseSetting.MinAcceleration;
			Max_Setting = BaseSetting.MaxAcceleration;
			break;
		case CAR_SETTING_NAMES.Brake:
			Min_Setting = BaseSetting.MinAcceleration;
			Max_Setting = BaseSetting.MaxAcceleration;
			break;
		case CAR_SETTING_NAMES.NOS_Multiplier:
			Min_Setting = BaseSetting.MinNOSMultiplier;
			Max_Setting = BaseSetting.MaxNOSMultiplier;
			break;
		case CAR_SETTING_NAMES.SWAG_Multiplier:
			Min_Setting = BaseSetting.MinSWAGMultiplier;
			Max_Setting = BaseSetting.MaxSWAGMultiplier;
			break;
		case CAR_SETTING_NAMES.Bonus_Time:
			Min_Setting = BaseSetting.MinBonusTime;
			Max_Setting = BaseSetting.MaxBonusTime;
			break;
		default:
			break;
		}
	}
}
