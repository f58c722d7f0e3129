/*
 * Gives the editor components one static access point. It forwards building, spawn-selection and
 * save requests to the placement and map holder components, and maps keypad and arrow keys to
 * saving and shifting the whole map.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MC_Manager : MonoBehaviour
{
    public static MC_Manager Instance;

    public MC_BuildingPlacement mPlacer;
    public MC_BuildingObjectHolder mBuildingHolder;

    private void Awake()
    {
        // Set in Awake so it exists before MC_BuildingPlacement calls it during Update; a later
        // instance replaces an earlier one.
        Instance = this;
    }

    void Start()
    {
        CT_Event.PlayGameAudio(GameAudioTypes.MUSIC_EDITOR);
    }

    public void SetBuildingToSpawn(int index)
    {
        // The index is a position in BuildingHolderList, which follows MapLegends order, so it
        // equals the building id only after a load that registered every enum value.
        mPlacer.ObjectToSpawn = mBuildingHolder.BuildingHolderList[index].gameObject;
    }

    public void SetPlacementMouse(bool val)
    {
        mPlacer.isCanMousePress = val;
    }

    public void AddNewBuilding(MC_BuildingData_Holder new_building)
    {
        mBuildingHolder.BuildingsOnMap.Add(new_building);
    }
    public void DeleteBuilding(GameObject building)
    {
        mBuildingHolder.DeleteBuilding(building);
    }

    public void SaveMapToJSON()
    {
        mBuildingHolder.SaveMapToJSON_Replace();
    }
    public void LoadFromJSON()
    {
        mBuildingHolder.LoadFromJSON();
    }
    public void ClearMap()
    {
        mBuildingHolder.ClearMap();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            // KeypadEnter overwrites the loaded map's file, and KeypadPlus writes a new
            // timestamped copy.
            mBuildingHolder.SaveMapToJSON_Replace();
        }

        if (Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            mBuildingHolder.SaveMapToJSON_New();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // Each arrow press shifts every building by 2.5 units, through the scaling in
            // MoveAllBuildingBy.
            mBuildingHolder.MoveAllBuildingBy(new Vector3(-1, 0, 0));
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            mBuildingHolder.MoveAllBuildingBy(new Vector3(1, 0, 0));
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            mBuildingHolder.MoveAllBuildingBy(new Vector3(0, 0, 1));
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            mBuildingHolder.MoveAllBuildingBy(new Vector3(0, 0, -1));
        }
    }
}

[Serializable]
public class Shortcut_Setting
{
    public int number;
    public string building_name;
    public int building_index;

    /// <summary>
    /// A new setting starts with an empty name and a building index of -1.
    /// </summary>
    public Shortcut_Setting(int val)
    {
        this.number = val;
        building_name = string.Empty;
        building_index = -1;
    }
}
