using Newtonsoft.Json;

/// <summary>
/// One passenger. CT_PassangerDatabase draws them by type and gender; the achievement collection
/// lists them by ID. Photos live under "Passanger Photos/&lt;emotion&gt;/".
/// </summary>
[System.Serializable]
public class DH_PassangerData
{
    public int ID;
    public string Name;
    public PASSENGER_TYPE Passanger_Type;
    public PASSENGER_GENDER Gender;
    public VO_CAST vo_cast;

    /// <summary>
    /// Photo name from the ID, e.g. ID 3 gives "PSG_003".
    /// </summary>
    [JsonIgnore]
    public string GetImageName
    {
        get { return "PSG_" + ID.ToString("000"); }
    }

    /// <summary>
    /// The silhouette shown before pickup, one per gender, e.g. "Mysterious_FEMALE".
    /// </summary>
    [JsonIgnore]
    public string GetMysteriousName
    {
        get { return "Mysterious_" + Gender; }
    }
}
