using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map editor scene (MAP_EDITOR, loaded with `scene MAP_EDITOR`). The camera looks at
/// the ground origin from the isometric (45, 45) view, orthographic size 20: the screen centre
/// (640, 360) meets the ground at (0, 0, 0) and 18 pixels are one unit, so screen point
/// (640 + 18k, 360 + 18m) meets the ground at x = 0.7071k + m, z = -0.7071k + m.
/// Inspector buttons are `call` lines: Manager LoadFromJSON | ClearMap | SaveMapToJSON;
/// BuildingHolder GenerateAllBuildingList | SpawnAllBuildingMesh | RePoolAllBuildingMesh |
/// SaveMapToJSON_New; Placement LoadRandomList | SaveRandomList; Grid GenerateGrids.
/// The files the editor writes live in the data folder under "_Crazy Taxi/#Data" (as under the
/// project's Assets); a layout or shortcut file saved there is the TextAsset the scene loads next time.
/// </summary>
public static class Scene_MapEditor
{
	public const int BuildingLayer = 8, GroundLayer = 9;
	public const string LayoutFile = "MapDataSaveFile_001";
	public const string RandomListName = "RandomMapObjectList";

	public static string EditorData => Path.Combine(Application.dataPath, "_Crazy Taxi", "#Data");

	public static void Build()
	{
		Directory.CreateDirectory(Path.Combine(EditorData, "Map Data"));
		Directory.CreateDirectory(Path.Combine(EditorData, "Random Map Object List"));
		RegisterBuildingArt();
		TextAsset layout = Saved(Path.Combine("Map Data", LayoutFile + ".txt")) ?? Wiring.Data(LayoutFile + ".txt");

		var camera = Wiring.MainCamera();
		camera.orthographic = true;
		camera.orthographicSize = 20f;
		camera.transform.rotation = Quaternion.Euler(45f, 45f, 0f);
		camera.transform.position = -camera.transform.forward * 40f;
		var cameraMove = camera.gameObject.AddComponent<MC_CameraMove>();
		cameraMove.mCam = camera;
		cameraMove.perspectivePanning = 0.05f;
		cameraMove.isometricPanning = 20f;
		cameraMove.zoomMultiplier = 10f;

		var ground = Wiring.Obj("Ground");
		ground.layer = GroundLayer;
		var groundBox = ground.AddComponent<BoxCollider>();
		groundBox.size = new Vector3(500f, 1f, 500f);
		groundBox.center = new Vector3(0f, -0.5f, 0f);
		var map = Wiring.Obj("Map");

		var poolPrefab = EnginePlayer.NewPrefab("Pool");
		poolPrefab.AddComponent<MC_Object_Pool>();
		var pools = Wiring.Obj("Pools").AddComponent<MC_Object_Pool_Manager>();
		pools.PoolPrefab = poolPrefab;
		pools.environment_material = new[] { new Material { name = "Environment" } };

		var holder = Wiring.Obj("BuildingHolder").AddComponent<MC_BuildingObjectHolder>();
		holder.Load_MapData = layout;
		holder.mapParent = map.transform;
		holder.pool_manager = pools;

		var placer = Wiring.Obj("Placement").AddComponent<MC_BuildingPlacement>();
		placer.mCamera = camera;
		placer.buildingMask = 1 << BuildingLayer;
		placer.groundMask = 1 << GroundLayer;
		placer.buildingParent = map.transform;
		placer.ObjectHolders = holder;
		// Half of 5: pieces snap to the 2.5 spacing of the layouts.
		placer.gridSize = 5f;
		placer.RandomListSaveName = RandomListName;
		placer.RandomListData = Saved(Path.Combine("Random Map Object List", RandomListName + ".txt"));
		placer.RandomSpawnList = new List<BUILDIING_NAMES> { BUILDIING_NAMES.BUILDING_SMALL, BUILDIING_NAMES.BUILDING_MEDIUM, BUILDIING_NAMES.BUILDING_LARGE, BUILDIING_NAMES.PARK, BUILDIING_NAMES.TREE };

		var manager = Wiring.Obj("Manager").AddComponent<MC_Manager>();
		manager.mPlacer = placer;
		manager.mBuildingHolder = holder;

		var grid = Wiring.Obj("Grid").AddComponent<MC_GridView>();
		grid.GridPrefab = EnginePlayer.NewPrefab("Grid Tile");
		grid.GridParent = Wiring.Obj("Tiles", grid.gameObject).transform;
		grid.GridSize = 2.5f;
		grid.GridAreaSize = 10f;
		grid.GridOffset = 2.5f;
		grid.targetY = 0.01f;

		var temp = Wiring.Obj("TempGetBuildingID").AddComponent<TempGetBuildingID>();
		temp.MapData = layout;
		temp.debugBuildingID = (int)BUILDIING_NAMES.ROAD_DEAD_END;

		BuildWindow(holder);
	}

	/// <summary>Canvas: MC_UI and the window its fade animator shows, with the two lists.</summary>
	static void BuildWindow(MC_BuildingObjectHolder holder)
	{
		var canvas = Wiring.UI("Canvas");
		var window = Wiring.UI("Window", canvas);
		var group = window.AddComponent<CanvasGroup>();
		Wiring.Label("Title", window, "Map Editor");
		var fade = canvas.AddComponent<UI_FadeAndScalle>();
		fade.canvasToFade = group;
		// Hidden as InstantHide leaves it: the first ShowThis grows and fades it in.
		window.transform.localScale = Vector3.zero;
		group.alpha = 0f;
		window.SetActive(false);

		var ui = canvas.AddComponent<MC_UI>();
		ui.mapBuildingsObjectHolder = holder;
		ui.fadeScalerAnimator = fade;
		ui.listParent_shortcut = Wiring.UI("Shortcuts", window).GetComponent<RectTransform>();
		ui.listParent_building = Wiring.UI("Buildings", window).GetComponent<RectTransform>();
		ui.shortcutData = Saved("ShortcutData.txt");

		var shortcut = RowPrefab("Shortcut").AddComponent<MC_UI_Child_Shortcut>();
		shortcut.mBtn = shortcut.GetComponent<Button>();
		shortcut.txtShortcutNumber = Wiring.Label("Number", shortcut.gameObject, "");
		shortcut.txtShortcutContent = Wiring.Label("Content", shortcut.gameObject, "");
		ui.ShortcutChild = shortcut;

		var building = RowPrefab("Building").AddComponent<MC_UI_Child_Building>();
		building.mBtn = building.GetComponent<Button>();
		building.txtBuildingName = Wiring.Label("Name", building.gameObject, "");
		ui.BuildingChild = building;
	}

	static GameObject RowPrefab(string name)
	{
		var row = EnginePlayer.NewPrefab(name);
		var image = row.AddComponent<Image>();
		row.AddComponent<Button>().image = image;
		return row;
	}

	/// <summary>
	/// Blank stand-ins for the building art, one pair per BUILDIING_NAMES value: the holder that is
	/// placed (its data names the id; a box collider on the building layer) and the mesh object.
	/// Registered afresh by each build, over the art of play that GAME_PLAY registers.
	/// </summary>
	public static void RegisterBuildingArt()
	{
		foreach (BUILDIING_NAMES n in Enum.GetValues(typeof(BUILDIING_NAMES)))
		{
			string id = ((int)n).ToString("D3") + "_" + n;
			var holder = EnginePlayer.NewPrefab("Pool_Holder_" + id);
			holder.layer = BuildingLayer;
			var box = holder.AddComponent<BoxCollider>();
			box.size = new Vector3(2.5f, 1f, 2.5f);
			box.center = new Vector3(0f, 0.5f, 0f);
			holder.AddComponent<MC_BuildingData_Holder>().mData.building_id = (int)n;
			EnginePlayer.RegisterAsset("Buildings Holder/" + holder.name, holder);
			EnginePlayer.RegisterAsset("Buildings Object/MP_" + id, EnginePlayer.NewPrefab("MP_" + id));
		}
	}

	/// <summary>A file the editor saved under its data folder, as a TextAsset named after it; null when there is none.</summary>
	static TextAsset Saved(string relativePath)
	{
		string path = Path.Combine(EditorData, relativePath);
		if (!File.Exists(path)) return null;
		return new TextAsset(File.ReadAllText(path)) { name = Path.GetFileNameWithoutExtension(path) };
	}
}
