/// <summary>
/// Drawn as 0..count-1, so the values must stay without gaps.
/// </summary>
public enum PASSENGER_TYPE
{
    CITIZEN,
    EMPLOYEE,
    TOURIST,
    CELEBRITY,
    OFFICIALS
}
