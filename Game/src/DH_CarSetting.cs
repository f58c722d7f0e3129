/// <summary>
/// One value per CAR_SETTING_NAMES entry. The same holder carries either slider points
/// (DH_CarData.GetCarSettingPoint) or the real values the engine runs on (DH_CarData.GetCarSetting).
/// </summary>
[System.Serializable]
public class DH_CarSetting
{
    /// <summary>
    /// As real values, DH_CarMotoricEngine brakes or accelerates to Min_Speed while steering,
    /// climbs toward Max_Speed on the throttle, and under nos holds Max_Speed × NOS_Multiplier.
    /// </summary>
    public float Min_Speed;
    public float Max_Speed;
    /// <summary>
    /// Degrees per second at full steer, so steer -0.5 at 120 turns -1.2 degrees in a 0.02 second
    /// step.
    /// </summary>
    public float Turn_Degree;
    /// <summary>
    /// Speed gained per second, e.g. 10 takes a standing car to a Max_Speed of 30 in 3 seconds.
    /// </summary>
    public float Acceleration;
    /// <summary>
    /// Speed lost per second when steering above Min_Speed, off the throttle, or falling back after
    /// nos.
    /// </summary>
    public float Brake;
    public float NOS_Multiplier;
    public float SWAG_Multiplier;
    public float Bonus_Time;

    /// <summary>
    /// Any name without a case here returns 0.
    /// </summary>
    public float GetCustomSettingValue(CAR_SETTING_NAMES setting_name)
    {
        // Starts at 0 so the default case returns it.
        float result = 0f;
        switch (setting_name)
        {
            case CAR_SETTING_NAMES.Min_Speed:
                result = Min_Speed;
                break;
            case CAR_SETTING_NAMES.Max_Speed:
                result = Max_Speed;
                break;
            case CAR_SETTING_NAMES.Turn_Degree:
                result = Turn_Degree;
                break;
            case CAR_SETTING_NAMES.Acceleration:
                result = Acceleration;
                break;
            case CAR_SETTING_NAMES.Brake:
                result = Brake;
                break;
            case CAR_SETTING_NAMES.NOS_Multiplier:
                result = NOS_Multiplier;
                break;
            case CAR_SETTING_NAMES.SWAG_Multiplier:
                result = SWAG_Multiplier;
                break;
            case CAR_SETTING_NAMES.Bonus_Time:
                result = Bonus_Time;
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Mirrors GetCustomSettingValue case for case, so reading a listed name after setting it gives
    /// back value; other names change nothing.
    /// </summary>
    public void SetCustomSettingValue(CAR_SETTING_NAMES setting_name, float value)
    {
        switch (setting_name)
        {
            case CAR_SETTING_NAMES.Min_Speed:
                Min_Speed = value;
                break;
            case CAR_SETTING_NAMES.Max_Speed:
                Max_Speed = value;
                break;
            case CAR_SETTING_NAMES.Turn_Degree:
                Turn_Degree = value;
                break;
            case CAR_SETTING_NAMES.Acceleration:
                Acceleration = value;
                break;
            case CAR_SETTING_NAMES.Brake:
                Brake = value;
                break;
            case CAR_SETTING_NAMES.NOS_Multiplier:
                NOS_Multiplier = value;
                break;
            case CAR_SETTING_NAMES.SWAG_Multiplier:
                SWAG_Multiplier = value;
                break;
            case CAR_SETTING_NAMES.Bonus_Time:
                Bonus_Time = value;
                break;
            default:
                break;
        }
    }
}
