/// <summary>
/// Shared ranges for every car. A car's stats are points from MinPoint to MaxPoint; each stat's
/// point maps onto its own real range below (see DH_CarData.GetCarSetting and CT_DebugSlider).
/// </summary>
[System.Serializable]
public class DH_CarBaseSetting
{
    /// <summary>
    /// The scale every car stat point sits on; DH_CarData passes a point together with this pair
    /// and one stat's range below to CT_Utility.GetValueFromTwoRange to get the real value.
    /// </summary>
    public float MinPoint;
    public float MaxPoint;

    /// <summary>
    /// Both the Min_Speed and Max_Speed stats of a car are mapped onto this one range, so a car's
    /// minimum and maximum speed come from the same bounds.
    /// </summary>
    public float MinSpeed;
    public float MaxSpeed;

    public float MinTurnDegree;
    public float MaxTurnDegree;

    // Acceleration and Brake share this range.
    public float MinAcceleration;
    public float MaxAcceleration;

    /// <summary>
    /// Feeds DH_CarData.GetNOS, e.g. 5 points on a 0..10 scale with this range at 1..2 gives 1.5.
    /// </summary>
    public float MinNOSMultiplier;
    public float MaxNOSMultiplier;

    /// <summary>
    /// Feeds DH_CarData.GetSWAG the same way as the NOS range.
    /// </summary>
    public float MinSWAGMultiplier;
    public float MaxSWAGMultiplier;

    // Multiplies a leg's time limit (CT_Mission.mission_extra_time_from_car).
    public float MinBonusTime;
    public float MaxBonusTime;

    /// <summary>
    /// Reads a field by its BASE_CAR_SETTING_NAMES value, each name matching the field of the same
    /// name, so the debug view can walk the names 0..count-1 instead of naming every field.
    /// </summary>
    public float GetBaseSettingValue(BASE_CAR_SETTING_NAMES setting_name)
    {
        // A value outside the enum falls to the default case and returns this 0, which cannot be
        // told apart from a field that is set to 0.
        float result = 0f;
        switch (setting_name)
        {
            case BASE_CAR_SETTING_NAMES.MinPoint:
                result = MinPoint;
                break;
            case BASE_CAR_SETTING_NAMES.MaxPoint:
                result = MaxPoint;
                break;
            case BASE_CAR_SETTING_NAMES.MinSpeed:
                result = MinSpeed;
                break;
            case BASE_CAR_SETTING_NAMES.MaxSpeed:
                result = MaxSpeed;
                break;
            case BASE_CAR_SETTING_NAMES.MinTurnDegree:
                result = MinTurnDegree;
                break;
            case BASE_CAR_SETTING_NAMES.MaxTurnDegree:
                result = MaxTurnDegree;
                break;
            case BASE_CAR_SETTING_NAMES.MinAcceleration:
                result = MinAcceleration;
                break;
            case BASE_CAR_SETTING_NAMES.MaxAcceleration:
                result = MaxAcceleration;
                break;
            case BASE_CAR_SETTING_NAMES.MinNOSMultiplier:
                result = MinNOSMultiplier;
                break;
            case BASE_CAR_SETTING_NAMES.MaxNOSMultiplier:
                result = MaxNOSMultiplier;
                break;
            case BASE_CAR_SETTING_NAMES.MinSWAGMultiplier:
                result = MinSWAGMultiplier;
                break;
            case BASE_CAR_SETTING_NAMES.MaxSWAGMultiplier:
                result = MaxSWAGMultiplier;
                break;
            case BASE_CAR_SETTING_NAMES.MinBonusTime:
                result = MinBonusTime;
                break;
            case BASE_CAR_SETTING_NAMES.MaxBonusTime:
                result = MaxBonusTime;
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Mirrors GetBaseSettingValue for writes. DH_CarData reads the base setting's ranges on every
    /// call, so a change here alters the real values later computed for every car that uses this
    /// base setting.
    /// </summary>
    public void SetBaseSettingValue(BASE_CAR_SETTING_NAMES setting_name, float value)
    {
        switch (setting_name)
        {
            case BASE_CAR_SETTING_NAMES.MinPoint:
                MinPoint = value;
                break;
            case BASE_CAR_SETTING_NAMES.MaxPoint:
                MaxPoint = value;
                break;
            case BASE_CAR_SETTING_NAMES.MinSpeed:
                MinSpeed = value;
                break;
            case BASE_CAR_SETTING_NAMES.MaxSpeed:
                MaxSpeed = value;
                break;
            case BASE_CAR_SETTING_NAMES.MinTurnDegree:
                MinTurnDegree = value;
                break;
            case BASE_CAR_SETTING_NAMES.MaxTurnDegree:
                MaxTurnDegree = value;
                break;
            case BASE_CAR_SETTING_NAMES.MinAcceleration:
                MinAcceleration = value;
                break;
            case BASE_CAR_SETTING_NAMES.MaxAcceleration:
                MaxAcceleration = value;
                break;
            case BASE_CAR_SETTING_NAMES.MinNOSMultiplier:
                MinNOSMultiplier = value;
                break;
            case BASE_CAR_SETTING_NAMES.MaxNOSMultiplier:
                MaxNOSMultiplier = value;
                break;
            case BASE_CAR_SETTING_NAMES.MinSWAGMultiplier:
                MinSWAGMultiplier = value;
                break;
            case BASE_CAR_SETTING_NAMES.MaxSWAGMultiplier:
                MaxSWAGMultiplier = value;
                break;
            case BASE_CAR_SETTING_NAMES.MinBonusTime:
                MinBonusTime = value;
                break;
            case BASE_CAR_SETTING_NAMES.MaxBonusTime:
                MaxBonusTime = value;
                break;
            // An unknown name writes nothing and leaves every field as it was.
            default:
                break;
        }
    }
}
