/// <summary>
/// Passenger gender; its name forms the silhouette photo name, e.g. Mysterious_MALE.
/// </summary>
public enum PASSENGER_GENDER
{
    MALE,
    FEMALE
}
