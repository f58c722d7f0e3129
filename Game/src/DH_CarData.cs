using System;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// One car of CT_CarSettingDatabase.CarData. The eight stats are points on the base setting's
/// MinPoint..MaxPoint scale (the shop fills its bars with point / MaxPoint). GetCarSetting maps them
/// onto each stat's real range, as CT_DebugSlider does. Derived members are not written to JSON.
/// </summary>
[System.Serializable]
public class DH_CarData
{
    // Car_Name names the resources: "Player Car/", "Car Thumbnails/". InGame_Name is shown, with
    // underscores as spaces.
    public string Car_Name;
    public string InGame_Name;

    public int Car_Price;
    public CURRENCY Price_Currency;

    // Unlock_Value is a reputation (MIN_REP), a city index (UNLOCK_MAP) or a count of owned cars
    // (OWN_CAR).
    public UNLOCK_CAR_REQ Unlock_Requirement;
    public int Unlock_Value;

    // Body size, used for the collider boxes.
    public float Size_X;
    public float Size_Y;
    public float Size_Z;

    // Local position the car mesh settles at in the shop view.
    public float UI_Post_X;
    public float UI_Post_Y;
    public float UI_Post_Z;

    public float Min_Speed;
    public float Max_Speed;
    public float Turn_Degree;
    public float Acceleration;
    public float Brake;
    public float NOS_Multiplier;
    public float SWAG_Multiplier;
    public float Bonus_Time;

    [JsonIgnore]
    public CURRENCY GetCarPriceCurrency
    {
        get { return Price_Currency; }
    }

    [JsonIgnore]
    public UNLOCK_CAR_REQ GetUnlockCarRequirement
    {
        get { return Unlock_Requirement; }
    }

    [JsonIgnore]
    public Vector3 Get_UI_POST
    {
        get { return new Vector3(UI_Post_X, UI_Post_Y, UI_Post_Z); }
    }

    /// <summary>
    /// Real NOS multiplier, e.g. 5 points on 0..10 with the range 1..2 gives 1.5.
    /// </summary>
    [JsonIgnore]
    public float GetNOS
    {
        get { return GetRealValue(CAR_SETTING_NAMES.NOS_Multiplier, NOS_Multiplier); }
    }

    [JsonIgnore]
    public float GetSWAG
    {
        get { return GetRealValue(CAR_SETTING_NAMES.SWAG_Multiplier, SWAG_Multiplier); }
    }

    /// <summary>
    /// A new holder with this car's points; changing it leaves the car untouched.
    /// </summary>
    [JsonIgnore]
    public DH_CarSetting GetCarSettingPoint
    {
        get
        {
            DH_CarSetting points = new DH_CarSetting();
            points.Min_Speed = Min_Speed;
            points.Max_Speed = Max_Speed;
            points.Turn_Degree = Turn_Degree;
            points.Acceleration = Acceleration;
            points.Brake = Brake;
            points.NOS_Multiplier = NOS_Multiplier;
            points.SWAG_Multiplier = SWAG_Multiplier;
            points.Bonus_Time = Bonus_Time;
            return points;
        }
    }

    /// <summary>
    /// A new holder with the real values the engine runs on, each point mapped onto its range of
    /// the database's base setting.
    /// </summary>
    [JsonIgnore]
    public DH_CarSetting GetCarSetting
    {
        get
        {
            DH_CarSetting points = GetCarSettingPoint;
            DH_CarSetting values = new DH_CarSetting();
            foreach (CAR_SETTING_NAMES setting_name in Enum.GetValues(typeof(CAR_SETTING_NAMES)))
            {
                values.SetCustomSettingValue(setting_name, GetRealValue(setting_name, points.GetCustomSettingValue(setting_name)));
            }
            return values;
        }
    }

    /// <summary>
    /// Takes points (as the debug view pushes them), not real values.
    /// </summary>
    public void SetCarSetting(DH_CarSetting new_setting)
    {
        Min_Speed = new_setting.Min_Speed;
        Max_Speed = new_setting.Max_Speed;
        Turn_Degree = new_setting.Turn_Degree;
        Acceleration = new_setting.Acceleration;
        Brake = new_setting.Brake;
        NOS_Multiplier = new_setting.NOS_Multiplier;
        SWAG_Multiplier = new_setting.SWAG_Multiplier;
        Bonus_Time = new_setting.Bonus_Time;
    }

    /// <summary>
    /// Same ranges as CT_DebugSlider: both speeds share the speed range, Brake uses the
    /// acceleration range. Rounded to one decimal by CT_Utility.
    /// </summary>
    float GetRealValue(CAR_SETTING_NAMES setting_name, float point)
    {
        DH_CarBaseSetting baseSetting = CT_GameManager.Instance.CarSetting_Database.BaseSetting;
        float min_setting = 0f;
        float max_setting = 0f;

        switch (setting_name)
        {
            case CAR_SETTING_NAMES.Min_Speed:
            case CAR_SETTING_NAMES.Max_Speed:
                min_setting = baseSetting.MinSpeed;
                max_setting = baseSetting.MaxSpeed;
                break;
            case CAR_SETTING_NAMES.Turn_Degree:
                min_setting = baseSetting.MinTurnDegree;
                max_setting = baseSetting.MaxTurnDegree;
                break;
            case CAR_SETTING_NAMES.Acceleration:
            case CAR_SETTING_NAMES.Brake:
                min_setting = baseSetting.MinAcceleration;
                max_setting = baseSetting.MaxAcceleration;
                break;
            case CAR_SETTING_NAMES.NOS_Multiplier:
                min_setting = baseSetting.MinNOSMultiplier;
                max_setting = baseSetting.MaxNOSMultiplier;
                break;
            case CAR_SETTING_NAMES.SWAG_Multiplier:
                min_setting = baseSetting.MinSWAGMultiplier;
                max_setting = baseSetting.MaxSWAGMultiplier;
                break;
            case CAR_SETTING_NAMES.Bonus_Time:
                min_setting = baseSetting.MinBonusTime;
                max_setting = baseSetting.MaxBonusTime;
                break;
            default:
                break;
        }

        return CT_Utility.GetValueFromTwoRange(point, baseSetting.MinPoint, baseSetting.MaxPoint, min_setting, max_setting);
    }
}
