/// <summary>
/// Button names sent as the "buttonName" of analytics events.
/// </summary>
public enum ANALYTIC_BUTTONS
{
    Button_Play_Map,
    Button_Vehicles,
    Button_Shop,
    Button_Rewards,
    Button_Achievements,
    Button_Purchase_Car
}
