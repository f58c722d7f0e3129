/// <summary>
/// The name is the folder of the passenger photo.
/// </summary>
public enum PASSENGER_EMOTION
{
    Casual,
    Mad,
    Happy
}
