/*
 * Builds a sorted list of the distinct building ids in the MapData JSON and, when Left Control is
 * pressed, logs the list position of debugBuildingID. Start must run its three steps in order:
 * parse, collect ids, then sort. The lookup is the same linear search that MC_Object_Pool_Manager
 * uses.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TempGetBuildingID : MonoBehaviour
{

    [HideInInspector]
    public List<DH_BuildingData> MappingList;

    public int debugBuildingID;
    public int debugPoolIndex;
    public TextAsset MapData;
    public List<int> MapLegends;

	void Update () 
    {
        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
            debugPoolIndex = GetBuildingIndex(debugBuildingID);
            Debug.Log("Building ID " + debugBuildingID + " Pool Index " + debugPoolIndex);
        }
	}
    int GetBuildingIndex(int buildingID)
    {
        // Ids 12, 3, 12 and 7 in the data give legends 3, 7, 12, so id 12 maps to 2 and an absent
        // id maps to -1.
        int currentIndex = -1;
        for (int i = 0; i < MapLegends.Count; i++)
        {
            if (MapLegends[i] == buildingID)
            {
                currentIndex = i;
                break;
            }
        }
        return currentIndex;
    }
    void Start()
    {
        LoadFromJSON();
        GetLegends();
        SortLegends();
    }

    public void LoadFromJSON()
    {
        MappingList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<DH_BuildingData>>(MapData.ToString());
    }
    void GetLegends()
    {
        for (int i = 0; i < MappingList.Count; i++)
        {
            // Ids already in MapLegends, including any set in the inspector, are not added again.
            if (!MapLegends.Contains(MappingList[i].building_id))
            {
                MapLegends.Add(MappingList[i].building_id);
            }
        }
    }
    void SortLegends()
    {
        int[] unsortedNumbers = new int[MapLegends.Count];
        for (int i = 0; i < MapLegends.Count; i++)
        {
            unsortedNumbers[i] = MapLegends[i];
        }
        unsortedNumbers = unsortedNumbers.OrderBy(go => go).ToArray();

        for (int i = 0; i < unsortedNumbers.Length; i++)
        {
            MapLegends[i] = unsortedNumbers[i];
        }
    }
}
