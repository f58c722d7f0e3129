/// <summary>
/// What an ad was shown for, sent as the "source" of analytics events.
/// </summary>
public enum VIDEO_ADS_SOURCE
{
    FREE_CASH,
    DOUBLE_CASH,
    REPLAY_INTERSTITIAL
}
