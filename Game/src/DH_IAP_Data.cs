using Newtonsoft.Json;

/// <summary>
/// One shop item of CT_IAP_Database. Priced in gold (HARD_CURRENCY) or real money (IAP, bought
/// through Unibill_ID). Each content type, a CURRENCY name, pairs with the value at the same
/// position: an amount of cash or gold, or a car index.
/// </summary>
[System.Serializable]
public class DH_IAP_Data
{
    public string Name;
    public float Price;
    public CURRENCY Price_Currency;
    public string Unibill_ID;
    // Sprite under "Shop Item/".
    public string ImageName;

    public string[] Content_Types;
    public string[] Content_Values;

    [JsonIgnore]
    public CURRENCY GetPriceCurrency
    {
        get { return Price_Currency; }
    }

    [JsonIgnore]
    public string[] GetContentTypes
    {
        get
        {
            if (Content_Types == null) return new string[0];
            return Content_Types;
        }
    }

    [JsonIgnore]
    public string[] GetContentValues
    {
        get
        {
            if (Content_Values == null) return new string[0];
            return Content_Values;
        }
    }

    /// <summary>
    /// One line per content, e.g. "100 Gold\n20000 Cash\nCar : Blue Taxi".
    /// </summary>
    [JsonIgnore]
    public string GetContentDetails
    {
        get
        {
            string details = string.Empty;
            for (int i = 0; i < GetContentTypes.Length; i++)
            {
                if (i > 0) details += "\n";
                details += GetContentLine(GetContentTypes[i], GetContentValues[i]);
            }
            return details;
        }
    }

    string GetContentLine(string content_type, string content_value)
    {
        string line;
        switch (CT_Utility.GetCurrency(content_type))
        {
            case CURRENCY.SOFT_CURRENCY:
                line = content_value + " Cash";
                break;
            case CURRENCY.HARD_CURRENCY:
                line = content_value + " Gold";
                break;
            case CURRENCY.CAR:
                line = "Car : " + GetCarName(int.Parse(content_value));
                break;
            default:
                line = content_value + " " + content_type;
                break;
        }
        return line;
    }

    string GetCarName(int car_index)
    {
        if (CT_GameManager.Instance == null) return "#" + car_index;
        return CT_GameManager.Instance.CarSetting_Database.GetCarData(car_index).InGame_Name.Replace("_", " ");
    }
}
