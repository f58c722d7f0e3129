/*
 * Holds the base car setting and the per-car list deserialized from JSON text assets, and serves
 * cars by list index to the game manager.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;
using System;

public class CT_CarSettingDatabase : MonoBehaviour
{
    public TextAsset Data_BaseSetting;
    public TextAsset Data_CarSetting;

    public DH_CarBaseSetting BaseSetting;

    public List<DH_CarData> CarData;

    public string SavedDataName_Base = "Saved_BaseCarSetting";
    public string SavedDataName_Setting = "Saved_CarSetting";

    public void LoadData()
    {
        BaseSetting = JsonConvert.DeserializeObject<DH_CarBaseSetting>(Data_BaseSetting.ToString());
        CarData = JsonConvert.DeserializeObject<List<DH_CarData>>(Data_CarSetting.ToString());
    }

    public void SaveData()
    {
        String json_base = JsonConvert.SerializeObject(BaseSetting);
        String json_data = JsonConvert.SerializeObject(CarData);

        String json_setting = JsonConvert.SerializeObject(CarData);
        // Writes the car list as indented-free JSON to a text file under Application.dataPath.
        File.WriteAllText(Application.dataPath + "/_Crazy Taxi/#Data/Game Database/Temp_CarSettings.txt", json_setting);

    }

    public void PushCarSetting(int car_index, DH_CarSetting new_car_setting)
    {
        // Replaces the stored setting of one car in memory; car_index must be a valid CarData
        // index or the list indexer throws.
        CarData[car_index].SetCarSetting(new_car_setting);
    }

    public DH_CarData GetCarData(int index)
    {
        // Every car lookup in CT_GameManager goes through here, so an out-of-range index throws
        // ArgumentOutOfRangeException.
        return CarData[index];
    }
}
