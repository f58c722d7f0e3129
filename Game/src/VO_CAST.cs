/// <summary>
/// Voice of a passenger. The name is the voice-over folder.
/// </summary>
public enum VO_CAST
{
    MALE,
    FEMALE
}
