/*
 * Keeps the editor's map: it turns JSON building records into placed building objects under
 * mapParent, tracks them in BuildingsOnMap, and writes them back out as JSON text files. Loading
 * runs ClearMap, asks pool_manager to build pools for the ids in MapLegends, loads one holder
 * prefab per legend into BuildingHolderList, then spawns one prefab per record. MapLegends and
 * BuildingHolderList are parallel lists, so the prefab for an id sits at that id's position in
 * MapLegends. Saving rebuilds MappingList from each placed holder's GetData before serializing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class MC_BuildingObjectHolder : MonoBehaviour
{
    public TextAsset Load_MapData;
    public string Save_MapDataName = "MapDataSaveFile_001";
    public string newSave_MapDataName;

    [Header("Scene Reference")]
    public Transform mapParent;

    [Space]
    public MC_Object_Pool_Manager pool_manager;
    public List<GameObject> BuildingHolderList;

    [HideInInspector]
    public List<DH_BuildingData> MappingList;

    [HideInInspector]
    public List<int> MapLegends;

    public List<MC_BuildingData_Holder> BuildingsOnMap;

    void Start()
    {
    }

    public void MoveAllBuildingBy(Vector3 dir)
    {
        // Each step is scaled by 2.5, so an arrow-key direction of (1,0,0) moves every placed
        // building by (2.5,0,0).
        Vector3 targetDir = dir * 2.5f;
        for (int i = 0; i < BuildingsOnMap.Count; i++)
        {
            BuildingsOnMap[i].MoveBy(targetDir);
        }
    }

    public void LoadMap(string mapData)
    {
        // Legends here come only from the ids present in the text, so a holder's list position can
        // differ from its building id.
        this.MappingList = JsonConvert.DeserializeObject<List<DH_BuildingData>>(mapData);
        GetLegends();
        LoadMap();
    }
    public void LoadFromJSON()
    {
        // Unlike LoadMap(string), this registers every enum index as a legend, so on this path the
        // holder index equals the building id.
        this.MappingList = JsonConvert.DeserializeObject<List<DH_BuildingData>>(Load_MapData.ToString());
        GetAllLegends();
        LoadMap();
    }

    public void SaveMapToJSON_Replace()
    {
        this.MappingList = new List<DH_BuildingData>();
        for (int i = 0; i < BuildingsOnMap.Count; i++)
        {
            MappingList.Add(BuildingsOnMap[i].GetData());
        }
        // The output name comes from the assigned Load_MapData asset, so Load_MapData must be set,
        // and the save replaces a file with the loaded map's name in the map data folder under
        // Application.dataPath.
        Save_MapDataName = Load_MapData.name;

        string content = JsonConvert.SerializeObject(MappingList);
        string path = Application.dataPath + "/_Crazy Taxi/#Data/Map Data/" + Save_MapDataName + ".txt";
        File.WriteAllText(path, content);
        Debug.LogWarning(DateTime.Now.ToString() + "<color=lime> SaveMapToJSON Replace " + Save_MapDataName+"</color>", this);
        Debug.LogWarning("<color=lime>Dir : " + path + "</color>");
    }

    public void SaveMapToJSON_New()
    {
        this.MappingList = new List<DH_BuildingData>();
        for (int i = 0; i < BuildingsOnMap.Count; i++)
        {
            MappingList.Add(BuildingsOnMap[i].GetData());
        }

        // Timestamp parts are UTC, unpadded and joined by underscores, so a minute of 9 appears as
        // 9 rather than 09; two saves in the same second get the same name.
        string extended = DateTime.UtcNow.Year + "_" + DateTime.UtcNow.Month + "_" + DateTime.UtcNow.Day + "_" + DateTime.UtcNow.Hour + "_" + DateTime.UtcNow.Minute + "_" + DateTime.UtcNow.Second;
        newSave_MapDataName = Save_MapDataName + "_" + extended;

        string content = JsonConvert.SerializeObject(MappingList);
        string path = Application.dataPath + "/_Crazy Taxi/#Data/Map Data/" + newSave_MapDataName + ".txt";
        File.WriteAllText(path, content);
        Debug.LogWarning(DateTime.Now.ToString() + "<color=magenta> SaveMapToJSON New " + Save_MapDataName + "</color>", this);
        Debug.LogWarning("<color=lime>Dir : " + path + "</color>");
    }

    private void LoadMap()
    {
        // Order matters: clearing first removes old buildings and pool items, and pools and holder
        // prefabs must exist for the current legends before GenerateMap indexes into
        // BuildingHolderList.
        ClearMap();
        DeleteBuildingList();
        pool_manager.GenerateNeededPool(MapLegends);
        GetNeededBuilding();
        GenerateMap(this.MappingList);
    }
    private void GetAllLegends()
    {
        this.MapLegends = new List<int>();
        for (int i = 0; i < Enum.GetNames(typeof(BUILDIING_NAMES)).Length; i++)
        {
            MapLegends.Add(i);
        }
    }
    private void GetLegends()
    {
        this.MapLegends = new List<int>();
        // Collects distinct ids in first-seen order and then sorts them; records with ids 5, 2, 5,
        // 0 give legends 0, 2, 5.
        for (int i = 0; i < MappingList.Count; i++)
        {
            if (!MapLegends.Contains(MappingList[i].building_id))
            {
                MapLegends.Add(MappingList[i].building_id);
            }
        }
        SortLegends();
    }
    private void SortLegends()
    {
        // Copies the values to an array, orders it ascending, and writes the values back into the
        // same list in place.
        int[] arr = new int[MapLegends.Count];
        for (int i = 0; i < MapLegends.Count; i++)
        {
            arr[i] = MapLegends[i];
        }
        arr = arr.OrderBy(go => go).ToArray();
        for (int i = 0; i < arr.Length; i++)
        {
            MapLegends[i] = arr[i];
        }
    }

    private int GetBuildingIndex(int buildingID)
    {
        // Linear search for the id's position in MapLegends, or -1 when it is absent; with legends
        // 0, 2, 5 an id of 5 gives 2.
        int Result = -1;
        for (int i = 0; i < MapLegends.Count; i++)
        {
            if (MapLegends[i] == buildingID)
            {
                return i;
            }
        }
        return Result;
    }

    public void GenerateAllBuildingList()
    {
        GetAllLegends();
        pool_manager.GenerateNeededPool(MapLegends);
        BuildingHolderList = new List<GameObject>();
        for (int i = 0; i < Enum.GetNames(typeof(BUILDIING_NAMES)).Length; i++)
        {
            // Prefab names use the index padded to three digits plus the enum name, so index 7
            // looks for Pool_Holder_007_ followed by that enum value's name under
            // Resources/Buildings Holder. A prefab that cannot be found still adds a null entry,
            // which keeps list positions aligned with the indices.
            string holderName = "Pool_Holder_" + i.ToString("D3") + "_" + (BUILDIING_NAMES)i;
            GameObject item = Resources.Load("Buildings Holder/" + holderName) as GameObject;
            BuildingHolderList.Add(item);
        }
    }

    public void GetNeededBuilding()
    {
        DebugLog("GetNeededBuilding Called");
        BuildingHolderList = new List<GameObject>();
        for (int i = 0; i < MapLegends.Count; i++)
        {
            // Uses the same naming as GenerateAllBuildingList but adds one entry per legend in
            // MapLegends order, which is the order GetBuildingIndex relies on.
            string holderName = "Pool_Holder_" + MapLegends[i].ToString("D3") + "_" + (BUILDIING_NAMES)MapLegends[i];
            GameObject item = Resources.Load("Buildings Holder/" + holderName) as GameObject;
            BuildingHolderList.Add(item);
        }
    }
    public void DeleteBuildingList()
    {
        BuildingHolderList = new List<GameObject>();
    }

    public void GenerateMap(List<DH_BuildingData> MappingList)
    {
        DebugLog("GenerateMap Called");
        for (int i = 0; i < MappingList.Count; i++)
        {
            SpawnBuilding(MappingList[i]);
        }
    }
    private void SpawnBuilding(DH_BuildingData data)
    {
        // Null entries come from prefabs Resources.Load could not find; records that point to them
        // are logged and skipped.
        GameObject holderPrefab = BuildingHolderList[GetBuildingIndex(data.building_id)];
        if (holderPrefab == null)
        {
            Debug.LogError("Building ID " + data.building_id + " Not Found");
            return;
        }
        GameObject newObj = Instantiate(holderPrefab, transform.position, Quaternion.identity);
        // After parenting, the local transform is reset to zero position, identity rotation and
        // unit scale, and the prefab name is copied to the new object; the record is applied
        // afterward through SetData.
        newObj.transform.SetParent(mapParent);
        newObj.transform.localRotation = Quaternion.identity;
        newObj.transform.localScale = Vector3.one;
        newObj.transform.localPosition = Vector3.zero;
        newObj.name = holderPrefab.name;

        MC_BuildingData_Holder holder = newObj.GetComponent<MC_BuildingData_Holder>();
        holder.SetData(data);
        BuildingsOnMap.Add(holder);
    }

    public void DeleteBuilding(GameObject building)
    {
        // The holder is removed from BuildingsOnMap before its object is destroyed, so later saves
        // do not read it.
        BuildingsOnMap.Remove(building.GetComponent<MC_BuildingData_Holder>());
        DestroyImmediate(building);
    }

    public void ClearMap()
    {
        DebugLog("ClearMap Called");
        for (int i = 0; i < BuildingsOnMap.Count; i++)
        {
            if (BuildingsOnMap[i].gameObject)
            {
                DestroyImmediate(BuildingsOnMap[i].gameObject);
            }
        }

        BuildingsOnMap = new List<MC_BuildingData_Holder>();

        // Sweeps children of mapParent that BuildingsOnMap does not track. It walks backward so
        // that removing a child does not shift the indices still to be visited, and
        // DestroyImmediate also works outside play mode.
        for (int i = mapParent.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(mapParent.GetChild(i).gameObject);
        }

        pool_manager.DeletePoolItems();
    }

    void DebugLog(string msg)
    {
    }

    public void SpawnAllBuildingMesh()
    {
        for (int i = 0; i < BuildingsOnMap.Count; i++)
        {
            BuildingsOnMap[i].SpawnMesh();
        }
    }

    public void RePoolAllBuildingMesh()
    {
        for (int i = 0; i < BuildingsOnMap.Count; i++)
        {
            BuildingsOnMap[i].PoolMesh();
        }
    }
}
