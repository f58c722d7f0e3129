/// <summary>
/// One entry of CT_Achievement.AchievementList, at the index of its ACHIEVEMENT_LIST value.
/// Description may hold "#some#", which the list shows as Unlock_Target.
/// </summary>
[System.Serializable]
public class DH_Achievement
{
    public string Title;
    public string Description;
    public int Unlock_Target;

    // Cash, gold and rewards-platform points granted on claim. A KadoSaku reward should be one of
    // the amounts GameParam.GetKadoPoinAchievementID knows.
    public int Reward_Soft_Currency;
    public int Reward_Hard_Currency;
    public int Reward_KadoSaku;

    // Reported to the play-games service on claim.
    public string GPGS_ID;
}
