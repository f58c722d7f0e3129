/// <summary>
/// Steps of one ad, sent as the "state" of analytics events.
/// </summary>
public enum VIDEO_ADS_STATE
{
    REQUEST,
    VIEW,
    COMPLETE
}
