using Newtonsoft.Json;

/// <summary>
/// One city of CT_MapDatabase.CityData. Per-passenger lists follow PASSENGER_TYPE order, so entry
/// 0 is CITIZEN. Derived members are not written to JSON.
/// </summary>
[System.Serializable]
public class DH_MapData
{
    public string MapID;
    public string MapName;
    // Picks the city's background (BG_Mover.ChangeBgSprites).
    public int Number;
    // Name of the city's map layout, a list of DH_BuildingData as MC_BuildingObjectHolder loads it.
    public string Map_Layout;

    public float Unlock_REP;
    public UNLOCK_STATUS Unlock_Status;

    // Fare scale and pickup fare; Base_REP is the reputation a leg on time earns at combo 1.
    public float Base_Cash;
    public float Base_REP;

    // Share of each passenger type in percent, and each type's fare multiplier.
    public float[] Passanger_Chance;
    public float[] Passanger_Fare;

    public string[] Special_Passanger;

    /// <summary>
    /// Drop-off fare before urgency: distance × FARE_CONSTANT × Base_Cash × the type's multiplier.
    /// For example, 50 units in a city with Base_Cash 20 for a type at 1.5 gives 50 × 0.1 × 20 × 1.5
    /// = 150.
    /// </summary>
    public float GetDesignatedFare(PASSENGER_TYPE type, float distance)
    {
        return distance * GameParam.FARE_CONSTANT * Base_Cash * GetFareMultiplier(type);
    }

    /// <summary>
    /// Percent of the population of this type; 0 when the city lists none.
    /// </summary>
    public float GetChanceOf(PASSENGER_TYPE type)
    {
        int index = (int)type;
        if (Passanger_Chance == null || index >= Passanger_Chance.Length) return 0f;
        return Passanger_Chance[index];
    }

    /// <summary>
    /// A type the city does not list pays the plain fare (multiplier 1).
    /// </summary>
    float GetFareMultiplier(PASSENGER_TYPE type)
    {
        int index = (int)type;
        if (Passanger_Fare == null || index >= Passanger_Fare.Length) return 1f;
        return Passanger_Fare[index];
    }

    [JsonIgnore]
    public string[] GetSpecialPassangerList
    {
        get
        {
            if (Special_Passanger == null) return new string[0];
            return Special_Passanger;
        }
    }

    /// <summary>
    /// Cash picked up on the road: half the city's Base_Cash.
    /// </summary>
    [JsonIgnore]
    public float GetCashFromRoad
    {
        get { return Base_Cash * 0.5f; }
    }

    /// <summary>
    /// A stunt pays the road cash times the equipped car's SWAG multiplier, e.g. 10 × 1.5 = 15.
    /// </summary>
    public float GetSwagBonus()
    {
        return GetCashFromRoad * CT_GameManager.Instance.GetCurrentCarData.GetSWAG;
    }
}
