using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class CT_PassangerDatabase : MonoBehaviour
{
    public TextAsset Data_PassangerList;

    public List<DH_PassangerData> PassangerData;

    public void LoadData()
    {
        PassangerData = JsonConvert.DeserializeObject<List<DH_PassangerData>>(Data_PassangerList.ToString());
    }

    /// <summary>
    /// A random passenger of this type and gender. Without one, any passenger of the type; without
    /// that, any passenger at all.
    /// </summary>
    public DH_PassangerData GetPassangerType(PASSENGER_TYPE type, PASSENGER_GENDER gender)
    {
        List<DH_PassangerData> candidates = PassangerData.FindAll(p => p.Passanger_Type == type && p.Gender == gender);

        if (candidates.Count == 0)
        {
            candidates = PassangerData.FindAll(p => p.Passanger_Type == type);
        }

        if (candidates.Count == 0)
        {
            candidates = PassangerData;
        }

        // The integer Range excludes its max, so every candidate can come up.
        return candidates[Random.Range(0, candidates.Count)];
    }
}
