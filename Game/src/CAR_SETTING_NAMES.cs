/// <summary>
/// Walked 0..count-1 by the debug view, so the values must stay without gaps.
/// </summary>
public enum CAR_SETTING_NAMES
{
    Min_Speed,
    Max_Speed,
    Turn_Degree,
    Acceleration,
    Brake,
    NOS_Multiplier,
    SWAG_Multiplier,
    Bonus_Time
}
