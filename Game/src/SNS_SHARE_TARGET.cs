/// <summary>
/// Platform of the last share button pressed.
/// </summary>
public enum SNS_SHARE_TARGET
{
    FB,
    TW,
    IG
}
