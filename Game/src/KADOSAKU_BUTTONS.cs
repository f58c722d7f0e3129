/// <summary>
/// Where a rewards-platform login was asked from, sent as the "source" of analytics events.
/// </summary>
public enum KADOSAKU_BUTTONS
{
    Main_Menu,
    Status_Bar,
    Achievement_Claim
}
