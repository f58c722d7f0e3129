/*
 * Runs the building-placement shortcut panel. Space toggles it, and keys 1 to 0 pick the building
 * stored in shortcuts 1 to 10. Clicking a shortcut row and then a building button assigns that
 * building to the shortcut; a building click without that spawns the building directly. Shortcut
 * data comes from the shortcutData JSON or a default set of ten, and closing the panel writes the
 * list back to a file and into shortcutData.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class MC_UI : MonoBehaviour 
{
	public bool isWindowShowed;
	public MC_BuildingObjectHolder mapBuildingsObjectHolder;
	public UI_FadeAndScalle fadeScalerAnimator;
	public MC_UI_Child_Shortcut ShortcutChild;
	public MC_UI_Child_Building BuildingChild;
	public RectTransform listParent_shortcut;
	public RectTransform listParent_building;
    public TextAsset shortcutData;

    public List<Shortcut_Setting> shortcutFunctions;
	List<MC_UI_Child_Shortcut> ShortCutList;
	List<MC_UI_Child_Building> BuildingList;

	void Start () 
	{
		// shortcutFunctions must exist before GenerateShortcuts, because the default path clears
		// it rather than creating it.
		shortcutFunctions = new List<Shortcut_Setting>();
		ShortCutList = new List<MC_UI_Child_Shortcut>();
		BuildingList = new List<MC_UI_Child_Building>();
		GenerateShortcuts();
		GenerateBuildings();
	}
	
	void Update () 
	{
        if (Input.GetKeyDown(KeyCode.Space))
		{
			isWindowShowed = !isWindowShowed;
			if (isWindowShowed)
			{
				MC_Manager.Instance.SetPlacementMouse(false);
				// This reloads from shortcutData, which SaveShortcutData replaced on the last
				// close, so the rows show the saved assignments.
				GenerateShortcuts();
				GenerateBuildings();
				fadeScalerAnimator.ShowThis(null);
			}
			else
			{
				fadeScalerAnimator.HideThis();
                MC_Manager.Instance.SetPlacementMouse(true);
                SaveShortcutData();
			}
		}
        // Each key reads a fixed index, Alpha1 to Alpha9 for 0 to 8 and Alpha0 for 9, so the list
        // needs ten entries. The default set has exactly ten, while loaded JSON is used as it is.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            Debug.Log(" On Shortcut 01 , Object : <color=cyan>" + shortcutFunctions[0].building_name + "</color>");
            MC_Manager.Instance.SetBuildingToSpawn(shortcutFunctions[0].building_index);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            Debug.Log(" On Shortcut 02 , Object : <color=cyan>" + shortcutFunctions[1].building_name + "</color>");
            MC_Manager.Instance.SetBuildingToSpawn(shortcutFunctions[1].building_index);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            Debug.Log(" On Shortcut 03 , Object : <color=cyan>" + shortcutFunctions[2].building_name + "</color>");
            MC_Manager.Instance.SetBuildingToSpawn(shortcutFunctions[2].building_index);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            Debug.Log(" On Shortcut 04 , Object : <color=cyan>" + shortcutFunctions[3].building_name + "</color>");
            MC_Manager.Instance.SetBuildingToSpawn(shortcutFunctions[3].building_index);
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            Debug.Log(" On Shortcut 05 , Object : <color=cyan>" + shortcutFunctions[4].building_name + "</color>");
            MC_Manager.Instance.SetBuildingToSpawn(shortcutFunctions[4].building_index);
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            Debug.Log(" On Shortcut 06 , Object : <color=cyan>" + shortcutFunctions[5].building_name + "</color>");
            MC_Manager.Instance.SetBuildingToSpawn(shortcutFunctions[5].building_index);
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            Debug.Log(" On Shortcut 07 , Object : <color=cyan>" + shortcutFunctions[6].building_name + "</color>");
            MC_Manager.Instance.SetBuildingToSpawn(shortcutFunctions[6].building_index);
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            Debug.Log(" On Shortcut 08 , Object : <color=cyan>" + shortcutFunctions[7].building_name + "</color>");
            MC_Manager.Instance.SetBuildingToSpawn(shortcutFunctions[7].building_index);
        }
        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            Debug.Log(" On Shortcut 09 , Object : <color=cyan>" + shortcutFunctions[8].building_name + "</color>");
            MC_Manager.Instance.SetBuildingToSpawn(shortcutFunctions[8].building_index);
        }
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            Debug.Log(" On Shortcut 10 , Object : <color=cyan>" + shortcutFunctions[9].building_name + "</color>");
            MC_Manager.Instance.SetBuildingToSpawn(shortcutFunctions[9].building_index);
        }
	}
    public void GenerateShortcuts()
    {
        // Old rows are removed first, so rows never accumulate over repeated openings.
        DeleteShortcuts();
        //setting shortcut with data
        if (shortcutData)
        {
            // The parsed JSON replaces the whole list; when shortcutData is unassigned, the
            // default set of ten is used instead.
            shortcutFunctions = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Shortcut_Setting>>(shortcutData.ToString());
        }
        //init debug shortcut
        else
        {
            InitDebugShortcuts();
        }

        for (int i = 0; i < shortcutFunctions.Count; i++)
        {
            MC_UI_Child_Shortcut childShortcut = Instantiate(ShortcutChild, transform.position, Quaternion.identity);
            childShortcut.transform.SetParent(listParent_shortcut);
            // The local transform is reset after parenting, since SetParent keeps the world
            // position taken from Instantiate.
            childShortcut.transform.localPosition = Vector3.zero;
            childShortcut.transform.localRotation = Quaternion.identity;
            childShortcut.transform.localScale = Vector3.one;
            childShortcut.name = "Shortcut_" + i;

            // Rows are added in list order, so ShortCutList[i] shows shortcutFunctions[i], which
            // UpdateShortcuts relies on.
            childShortcut.InitShortcut(this, shortcutFunctions[i].number, shortcutFunctions[i].building_name, shortcutFunctions[i].building_index);
            ShortCutList.Add(childShortcut);
        }
    }
    void InitDebugShortcuts()
    {
        Debug.Log("InitDebugShortcuts Called");
        shortcutFunctions.Clear();
        // Adds one entry for each number 1 to 10, in order.
        for (int i = 1; i < 11; i++)
        {
            shortcutFunctions.Add(new Shortcut_Setting(i));
        }
    }
    void SaveShortcutData()
    {
        // The file is overwritten on each close with the full list as JSON.
        string filePath = Application.dataPath + "/_Crazy Taxi/#Data/ShortcutData.txt";
        string json_text = Newtonsoft.Json.JsonConvert.SerializeObject(shortcutFunctions);
        System.IO.File.WriteAllText(filePath, json_text);
        // The next opening reloads what was saved, not the text the scene started with.
        shortcutData = new TextAsset(json_text);
    }
    public void DeleteShortcuts()
    {
        for (int i = 0; i < ShortCutList.Count; i++)
        {
            if (ShortCutList[i].gameObject)
            {
                // DestroyImmediate removes the row at once rather than at frame end, so the old
                // rows are gone before new ones are built in the same call.
                DestroyImmediate(ShortCutList[i].gameObject);
            }
        }
        ShortCutList = new List<MC_UI_Child_Shortcut>();
    }
    public void GenerateBuildings()
    {
        DeleteBuildings();
        // Makes one button per holder entry; its list position is the index later passed to
        // SetBuildingToSpawn.
        for (int i = 0; i < mapBuildingsObjectHolder.BuildingHolderList.Count; i++)
        {
            MC_UI_Child_Building childBuilding = Instantiate(BuildingChild, transform.position, Quaternion.identity);
            childBuilding.transform.SetParent(listParent_building);
            childBuilding.transform.localPosition = Vector3.zero;
            childBuilding.transform.localRotation = Quaternion.identity;
            childBuilding.transform.localScale = Vector3.one;
            childBuilding.name = "Building_" + i;

            childBuilding.InitBuildingButton(this, i, mapBuildingsObjectHolder.BuildingHolderList[i].name);
            BuildingList.Add(childBuilding);
        }
    }
    public void DeleteBuildings()
    {
        for (int i = 0; i < BuildingList.Count; i++)
        {
            if (BuildingList[i].gameObject)
            {
                DestroyImmediate(BuildingList[i].gameObject);
            }
        }
        BuildingList = new List<MC_UI_Child_Building>();
    }

	/// <summary>
	/// Edit state: OnShortcutClick arms it and records the target shortcut, and the next building
	/// click consumes it.
	/// </summary>
	bool isEditShortCut;
    int editingShortcutIndex;
    int newShortcutBuilding_Index;
    string newShortcutBuilding_Name;

	public void OnShortcutClick(int shortcut_number, int targetBuildingIndex)
	{
		Debug.Log("OnShortcutClick " + shortcut_number + " targetBuildingIndex " + targetBuildingIndex);
		isEditShortCut = true;
        // Shortcut numbers are 1-based, so shortcut 3 edits entry 2. This holds when entries are
        // numbered 1, 2, 3 in list order, as the default set is.
        editingShortcutIndex = shortcut_number - 1;
	}
	
	public void OnBuildingClick(int building_index,string building_name)
	{
		Debug.Log("OnBuildingClick " + building_name);
		// Only the building click right after a shortcut click edits the shortcut; any other click
		// spawns the building.
		if (isEditShortCut)
		{
			isEditShortCut = false;
			newShortcutBuilding_Index = building_index;
            newShortcutBuilding_Name = building_name;
            UpdateShortcuts();
		}
		else
		{
            MC_Manager.Instance.SetBuildingToSpawn(building_index);
		}	
	}
    void UpdateShortcuts()
    {
        // The change stays in memory until the panel is closed with Space, which saves it.
        shortcutFunctions[editingShortcutIndex].building_index = newShortcutBuilding_Index;
        shortcutFunctions[editingShortcutIndex].building_name = newShortcutBuilding_Name;
        ShortCutList[editingShortcutIndex].UpdateView(newShortcutBuilding_Index, newShortcutBuilding_Name);
    }
}
