/// <summary>
/// LOCKED is the default. UNLOCKED waits to be claimed; AVAILABLE is an entry that shows no claim button.
/// </summary>
public enum UNLOCK_STATUS
{
    LOCKED,
    UNLOCKED,
    CLAIMED,
    AVAILABLE
}
