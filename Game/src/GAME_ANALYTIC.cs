/// <summary>
/// Analytics events. The name is the event name; callers also cast the value to an int marker and back.
/// </summary>
public enum GAME_ANALYTIC
{
    T01_USER_IDENTIFIER,
    T02_END_PLAY,
    T03_START_PLAY,
    T07_VIDEO_ADS,
    T08_SHARE,
    A01_GAMEPLAY,
    A02_REWARD,
    V02_VIDEO,
    USER_INPUT,
    KADO_LOGIN_REQUESTED,
    UNLOCK_ACHIEVEMENT,
    UNLOCKED_CITY,
    CLAIM_ACHIEVEMENT,
    BUY_CAR
}
