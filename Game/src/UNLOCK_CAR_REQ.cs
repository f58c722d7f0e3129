/// <summary>
/// What unlocks a car; the car's Unlock_Value is a reputation, a city index or a count of owned cars.
/// </summary>
public enum UNLOCK_CAR_REQ
{
    MIN_REP,
    UNLOCK_MAP,
    OWN_CAR
}
