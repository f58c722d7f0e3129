/// <summary>
/// Parsed from data by name (CT_Utility.GetCurrency), so the names are the data's strings.
/// </summary>
public enum CURRENCY
{
    SOFT_CURRENCY,
    HARD_CURRENCY,
    IAP,
    CAR
}
