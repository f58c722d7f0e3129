/// <summary>
/// What a rewarded video answered.
/// </summary>
public enum ADS_RESULT
{
    VIDEO_NOT_READY,
    VIDEO_FAILED,
    VIDEO_SUCCESS
}
