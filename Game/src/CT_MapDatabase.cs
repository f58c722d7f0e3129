/*
 * Holds the city list deserialized from a JSON text asset and tracks each city's unlock status in
 * memory. CT_GameManager.GiveReputation calls CheckMapStatus after each reputation gain, and the
 * city menu can query IsHaveNewUnlockedCity or set a status directly. Statuses are not persisted
 * by this class: each LoadData call restores the values from the asset.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class CT_MapDatabase : MonoBehaviour
{
    // DUMMY
    public TextAsset sampleCityData;

    public List<DH_MapData> CityData;

    public string SavedDataName = "Saved_CityData";

    public void LoadData()
    {
        // Replaces CityData completely, so any status changed since the last load is lost.
        CityData = JsonConvert.DeserializeObject<List<DH_MapData>>(sampleCityData.ToString());
        
    }

    public void LoadDatabase()
    {

    }

    public void SaveData()
    {
        string json = JsonConvert.SerializeObject(CityData);
    }

    /// <summary>
    /// Only checks the city after LastCityIndex; on the last city it checks that city itself. Once
    /// the reputation is reached, a LOCKED city becomes UNLOCKED and an analytics event
    /// is sent.
    /// </summary>
    public void CheckMapStatus()
    {
        int index_now = CT_GameManager.Instance.PlayerProgress.LastCityIndex;
        int index_after = index_now + 1;
        if (index_after >= CityData.Count) index_after = index_now;

        if (CT_GameManager.Instance.PlayerProgress.Player_Reputation >= CityData[index_after].Unlock_REP)
        {
            // Only a LOCKED city moves to UNLOCKED, so the analytics event fires at most once per
            // city per load.
            if (CityData[index_after].Unlock_Status == UNLOCK_STATUS.LOCKED)
            {
                CityData[index_after].Unlock_Status = UNLOCK_STATUS.UNLOCKED;

                CT_Event.PushAnalytic(GAME_ANALYTIC.UNLOCKED_CITY, new Dictionary<string, object>
                {
                    {"cityID", CityData[index_after].MapID}
                });
            }
        }
    }

    public bool IsHaveNewUnlockedCity
    {
        get
        {
            // True as soon as any city is UNLOCKED; LOCKED and other statuses are ignored.
            bool condition = false;
            for (int i = 0; i < CityData.Count; i++)
            {
                if (CityData[i].Unlock_Status == UNLOCK_STATUS.UNLOCKED)
                {
                    condition = true;
                    break;
                }
            }

            return condition;
        }
    }

    public void SetMapStatus(int index, UNLOCK_STATUS status)
    {
        // Index must be valid for CityData or the indexer throws.
        CityData[index].Unlock_Status = status;
    }
}
