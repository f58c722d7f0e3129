/// <summary>
/// One per DH_CarBaseSetting value, named after its field. Walked 0..count-1 by the debug view.
/// </summary>
public enum BASE_CAR_SETTING_NAMES
{
    MinPoint,
    MaxPoint,
    MinSpeed,
    MaxSpeed,
    MinTurnDegree,
    MaxTurnDegree,
    MinAcceleration,
    MaxAcceleration,
    MinNOSMultiplier,
    MaxNOSMultiplier,
    MinSWAGMultiplier,
    MaxSWAGMultiplier,
    MinBonusTime,
    MaxBonusTime
}
