/// <summary>
/// The value is the index into CT_Achievement.AchievementList and into the progress and status lists, so the achievement data must follow this order.
/// </summary>
public enum ACHIEVEMENT_LIST
{
    First_Passenger,
    Transporter,
    Citizen_Driver,
    Employee_Friend,
    Tourist_Guide,
    Diva_Chauffeur,
    Official_Steersman,
    Money_Chaser,
    All_Male_Day,
    All_Female_Day,
    Prime_Speed,
    Reckless_Driver,
    Adrenaline_Pump,
    Vehicle_Robin,
    Go_Brown,
    Vehicle_Collector,
    Reward_Hunter
}
