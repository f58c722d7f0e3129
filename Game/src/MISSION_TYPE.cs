/// <summary>
/// One leg of a trip: going to a waiting passenger, picking them up, dropping them off.
/// </summary>
public enum MISSION_TYPE
{
    RECEIVE_CUSTOMER,
    PICK_UP,
    DROP_OFF
}
