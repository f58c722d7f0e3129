/*
 * Deserializes the purchase entries from a JSON text asset into IAP_DATA, which CT_GameManager
 * indexes to read each purchase's contents.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;

public class CT_IAP_Database : MonoBehaviour
{

    public TextAsset Base_IAP_Data;

    public List<DH_IAP_Data> IAP_DATA;

    public string SavedDataName = "Saved_IAP_List";

    public void LoadData()
    {
        IAP_DATA = JsonConvert.DeserializeObject<List<DH_IAP_Data>>(Base_IAP_Data.ToString());
    }

    public void SaveData()
    {
        String json = JsonConvert.SerializeObject(IAP_DATA);
    }
}
