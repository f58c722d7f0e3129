using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Steps;
using Object = UnityEngine.Object;

// Job 19: the map editor. The rule tests build a bare editor from the MC_* scripts themselves.
public class MapEditorTests
{
	const int BuildingLayer = 8, GroundLayer = 9;

	// ---- job 19 through the scene ---------------------------------------------------------------

	[Fact]
	public void Job19_EditALayoutInTheScene_AndItsSaveLoadsBackTheSame()
	{
		var player = NewInstall();
		player.Execute("scene MAP_EDITOR");
		player.Execute("wait 0.1");
		player.Execute("call Manager LoadFromJSON");
		var holder = Object.FindObjectOfType<MC_BuildingObjectHolder>();
		Assert.Equal(16, holder.BuildingsOnMap.Count);
		Assert.Equal(12, MC_Object_Pool_Manager.Instance.building_pools.Count);

		// The window: shortcut 1 takes the small building; closing it writes the shortcut file.
		player.Execute("key Space");
		player.Execute("wait 0.3");
		Assert.Contains("Canvas/Window/Buildings/Building_7/Name: 007_BUILDING_SMALL", player.Execute("screen"));
		player.Execute("tap Canvas/Window/Shortcuts/Shortcut_0");
		player.Execute("tap Canvas/Window/Buildings/Building_7");
		Assert.Contains("Canvas/Window/Shortcuts/Shortcut_0/Content: 007_BUILDING_SMALL", player.Execute("screen"));
		player.Execute("key Space");
		player.Execute("wait 0.3");
		Assert.DoesNotContain("Canvas/Window", player.Execute("screen"));
		Assert.Contains("{\"number\":1,\"building_name\":\"007_BUILDING_SMALL\",\"building_index\":7}",
			File.ReadAllText(Path.Combine(Scene_MapEditor.EditorData, "ShortcutData.txt")));

		// Key 1 and a left click place it snapped where the pointer meets the ground; Q turns it.
		player.Execute("key Alpha1");
		player.Execute(Mouse(5.3f, 4.6f));
		player.Execute("key Mouse0");
		player.Execute("key Q");
		var placed = holder.BuildingsOnMap[16];
		Assert.Equal("Pool_Holder_007_BUILDING_SMALL", placed.name);
		Assert.True(placed.transform.position == new Vector3(5f, 0f, 5f), placed.transform.position.ToString());
		Assert.True(placed.transform.rotation == Quaternion.Euler(0, 90, 0));
		// A right drag moves it.
		player.Execute(Mouse(5f, 5f));
		player.Execute("hold Mouse1");
		player.Execute(Mouse(7.4f, 7.6f));
		player.Execute("wait 0.05");
		player.Execute("release Mouse1");
		Assert.True(placed.transform.position == new Vector3(7.5f, 0f, 7.5f), placed.transform.position.ToString());
		// R spawns from the random list; X deletes the piece just placed.
		player.Execute("key R");
		player.Execute(Mouse(-7.5f, 7.5f));
		player.Execute("key Mouse0");
		Assert.Equal(18, holder.BuildingsOnMap.Count);
		Assert.Contains(IdOf(holder.BuildingsOnMap[17].name), new[] { 7, 8, 9, 10, 11 });
		player.Execute("key X");
		Assert.Equal(17, holder.BuildingsOnMap.Count);
		// An arrow moves every building by 2.5.
		player.Execute("key RightArrow");
		Assert.True(holder.BuildingsOnMap[0].transform.position == new Vector3(2.5f, 0f, 0f));
		Assert.True(placed.transform.position == new Vector3(10f, 0f, 7.5f));

		// KeypadEnter saves over the loaded layout, KeypadPlus a new file; the saved one loads back the same.
		player.Execute("key KeypadEnter");
		player.Execute("key KeypadPlus");
		Assert.Equal(2, Directory.GetFiles(Path.Combine(Scene_MapEditor.EditorData, "Map Data")).Length);
		var before = holder.BuildingsOnMap.Select(b => (b.mData.building_id, b.transform.position, b.transform.rotation)).ToList();
		player.Execute("scene MAP_EDITOR");
		player.Execute("wait 0.1");
		player.Execute("call Manager LoadFromJSON");
		holder = Object.FindObjectOfType<MC_BuildingObjectHolder>();
		var after = holder.BuildingsOnMap.Select(b => (b.mData.building_id, b.transform.position, b.transform.rotation)).ToList();
		Assert.Equal(before.Count, after.Count);
		for (int i = 0; i < before.Count; i++)
			Assert.True(before[i].building_id == after[i].building_id && before[i].position == after[i].position && before[i].rotation == after[i].rotation, "piece " + i);

		// Camera: Tab looks straight down, the wheel zooms, W pans, a middle drag pans from the press point.
		var camera = Camera.main;
		player.Execute("key Tab");
		Assert.True(camera.transform.rotation == Quaternion.Euler(90, 0, 0));
		player.Execute("scroll 1");
		Assert.Equal(10f, camera.orthographicSize, 3);
		Vector3 start = camera.transform.position;
		player.Execute("hold W");
		player.Execute("wait 0.5");
		player.Execute("release W");
		Vector3 moved = camera.transform.position - start;
		Assert.True(moved.x > 5f && Math.Abs(moved.x - moved.z) < 1e-3f && moved.y == 0f, moved.ToString());
		start = camera.transform.position;
		player.Execute("mouse 640 360");
		player.Execute("hold Mouse2");
		player.Execute("mouse 740 360");
		player.Execute("wait 0.05");
		player.Execute("release Mouse2");
		Assert.True(camera.transform.position == start + new Vector3(-5f, 0f, 0f), camera.transform.position.ToString());

		// The grid lays out its tiles; LeftControl has TempGetBuildingID look up id 4 among [0, 3, 4, 7, ...].
		player.Execute("call Grid GenerateGrids");
		Assert.Equal(100, EnginePlayer.Find("Grid/Tiles").transform.childCount);
		player.Execute("key LeftControl");
		Assert.Equal(2, Object.FindObjectOfType<TempGetBuildingID>().debugPoolIndex);
	}

	// Screen pixel where the scene's isometric camera meets the ground at (x, 0, z): 18 pixels a unit.
	static string Mouse(float x, float z) => string.Format(System.Globalization.CultureInfo.InvariantCulture,
		"mouse {0} {1}", 640f + 18f * (x - z) / 1.41421356f, 360f + 9f * (x + z));

	// ---- rules ------------------------------------------------------------------------------

	[Fact]
	public void Legends_AreDistinctIdsAscending_AndIdsLookUpTheirPosition()
	{
		var holder = NewEditor(out var placer);
		holder.LoadMap("[" + Piece(9, 0) + "," + Piece(0, 2.5f) + "," + Piece(4, 5) + "," + Piece(0, 7.5f) + "," + Piece(3, 10) + "]");

		Assert.Equal(new List<int> { 0, 3, 4, 9 }, holder.MapLegends);
		Assert.Equal(new[] { "Pool_Holder_000_ROAD_STRAIGHT", "Pool_Holder_003_ROAD_CROSS", "Pool_Holder_004_ROAD_DEAD_END", "Pool_Holder_009_BUILDING_LARGE" },
			holder.BuildingHolderList.Select(h => h.name));
		Assert.Equal(new[] { "Pool_000_ROAD_STRAIGHT", "Pool_003_ROAD_CROSS", "Pool_004_ROAD_DEAD_END", "Pool_009_BUILDING_LARGE" },
			MC_Object_Pool_Manager.Instance.building_pools.Select(p => p.name));
		// Each piece found its holder through its legend position, in file order.
		Assert.Equal(new[] { 9, 0, 4, 0, 3 }, holder.BuildingsOnMap.Select(b => b.mData.building_id));
		Assert.Equal(new[] { 9, 0, 4, 0, 3 }, holder.BuildingsOnMap.Select(b => IdOf(b.name)));
		MC_Manager.Instance.SetBuildingToSpawn(2);
		Assert.Equal("Pool_Holder_004_ROAD_DEAD_END", placer.ObjectToSpawn.name);

		// Meshes come from the pool at the same legend position and go back to it.
		holder.SpawnAllBuildingMesh();
		Assert.Equal("MP_009_BUILDING_LARGE Pool_1", holder.BuildingsOnMap[0].transform.GetChild(0).name);
		holder.RePoolAllBuildingMesh();
		Assert.Equal(0, holder.BuildingsOnMap[0].transform.childCount);
		Assert.Equal(2, MC_Object_Pool_Manager.Instance.building_pools[0].transform.childCount);

		// The full list holds every id at its own value.
		holder.Load_MapData = new TextAsset("[" + Piece(11, 0) + "]");
		holder.LoadFromJSON();
		Assert.Equal(Enumerable.Range(0, 12), holder.MapLegends);
		Assert.Equal(Enumerable.Range(0, 12), holder.BuildingHolderList.Select(h => IdOf(h.name)));

		// TempGetBuildingID: ids 7, 3, 7, 11 give [3, 7, 11]; LeftControl looks up debugBuildingID.
		var temp = new GameObject("TempGetBuildingID").AddComponent<TempGetBuildingID>();
		temp.MapData = new TextAsset("[" + Piece(7, 0) + "," + Piece(3, 0) + "," + Piece(7, 0) + "," + Piece(11, 0) + "]");
		temp.debugBuildingID = 7;
		EnginePlayer.Step();
		Assert.Equal(new List<int> { 3, 7, 11 }, temp.MapLegends);
		EnginePlayer.PressKey(KeyCode.LeftControl);
		EnginePlayer.Step();
		Assert.Equal(1, temp.debugPoolIndex);
		temp.debugBuildingID = 5;
		EnginePlayer.PressKey(KeyCode.LeftControl);
		EnginePlayer.Step();
		Assert.Equal(-1, temp.debugPoolIndex);
	}

	[Fact]
	public void Placement_SnapsToHalfTheGridSize_AtTheHeightSet()
	{
		var holder = NewEditor(out var placer);
		holder.GenerateAllBuildingList();
		placer.gridSize = 1;
		placer.tergetY = 0.25f;
		var snap = typeof(MC_BuildingPlacement).GetMethod("RoundGridPost", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.True((Vector3)snap.Invoke(placer, new object[] { new Vector3(1.3f, 9f, -0.2f), 1f }) == new Vector3(1.5f, 0.25f, 0f));
		// Halves round to even, as the engine's Round does: 1.25 / 0.5 = 2.5 -> 2.
		Assert.True((Vector3)snap.Invoke(placer, new object[] { new Vector3(1.25f, 0f, 3.7f), 5f }) == new Vector3(0f, 0.25f, 2.5f));

		// A left click where the pointer meets the ground places the piece snapped.
		MC_Manager.Instance.SetBuildingToSpawn(7);
		Click(1.3f, -0.2f, KeyCode.Mouse0);
		var placed = Assert.Single(holder.BuildingsOnMap);
		Assert.Equal("Pool_Holder_007_BUILDING_SMALL", placed.name);
		Assert.True(placed.transform.position == new Vector3(1.5f, 0.25f, 0f), placed.transform.position.ToString());
		// A click on a building places nothing.
		Click(1.6f, 0.1f, KeyCode.Mouse0);
		Assert.Single(holder.BuildingsOnMap);

		// A right drag picks it up and puts it down snapped, in its data too.
		MouseAt(1.6f, 0.1f);
		EnginePlayer.SetMouseButton(1, true);
		EnginePlayer.Step();
		MouseAt(3.1f, 2.6f);
		EnginePlayer.Step();
		EnginePlayer.SetMouseButton(1, false);
		EnginePlayer.Step();
		Assert.True(placed.transform.position == new Vector3(3f, 0.25f, 2.5f), placed.transform.position.ToString());
		Assert.True(placed.mData.building_post == new Vector3(3f, 0.25f, 2.5f));
	}

	[Fact]
	public void SavedLayout_LoadsBackToTheSameBuildings()
	{
		var holder = NewEditor(out var placer);
		string file = Path.Combine(Path.GetDirectoryName(typeof(CT_GameManager).Assembly.Location), "Data", "MapDataSaveFile_001.txt");
		holder.Load_MapData = new TextAsset(File.ReadAllText(file)) { name = "MapDataSaveFile_001" };
		holder.LoadFromJSON();
		holder.MoveAllBuildingBy(new Vector3(1, 0, 0));
		holder.BuildingsOnMap[3].transform.Rotate(new Vector3(0, 90, 0));
		var before = holder.BuildingsOnMap.Select(b => (b.mData.building_id, b.transform.position, b.transform.rotation)).ToList();
		Assert.True(before[0].position == new Vector3(2.5f, 0f, 0f));

		holder.SaveMapToJSON_Replace();
		holder.SaveMapToJSON_New();
		string folder = Path.Combine(EnginePlayer.DataPath, "_Crazy Taxi", "#Data", "Map Data");
		string saved = File.ReadAllText(Path.Combine(folder, "MapDataSaveFile_001.txt"));
		Assert.StartsWith("MapDataSaveFile_001_" + DateTime.UtcNow.Year + "_", holder.newSave_MapDataName);
		Assert.Equal(saved, File.ReadAllText(Path.Combine(folder, holder.newSave_MapDataName + ".txt")));

		holder.ClearMap();
		Assert.Empty(holder.BuildingsOnMap);
		holder.LoadMap(saved);
		var after = holder.BuildingsOnMap.Select(b => (b.mData.building_id, b.transform.position, b.transform.rotation)).ToList();
		Assert.Equal(before.Count, after.Count);
		for (int i = 0; i < before.Count; i++)
		{
			Assert.Equal(before[i].building_id, after[i].building_id);
			Assert.True(before[i].position == after[i].position && before[i].rotation == after[i].rotation, "piece " + i);
		}
		Assert.Equal(saved, Newtonsoft.Json.JsonConvert.SerializeObject(holder.BuildingsOnMap.Select(b => b.GetData()).ToList()));
	}

	// ---- a bare editor ------------------------------------------------------------------------

	static string Piece(int id, float x) => "{\"building_id\":" + id + ",\"building_post\":[" + x.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",0,0],\"building_rot\":[0,0,0,1]}";
	static int IdOf(string name) => int.Parse(name.Substring("Pool_Holder_".Length, 3));

	// Top-down orthographic camera over a ground box: 10 screen pixels a world unit, centre at the origin.
	static void MouseAt(float x, float z) => EnginePlayer.SetMouse(640f + x * 10f, 360f + z * 10f);
	static void Click(float x, float z, KeyCode button)
	{
		MouseAt(x, z);
		EnginePlayer.PressKey(button);
		EnginePlayer.Step();
		EnginePlayer.Step();
	}

	static MC_BuildingObjectHolder NewEditor(out MC_BuildingPlacement placer)
	{
		EnginePlayer.Reset();
		EnginePlayer.DataPath = Path.Combine(Path.GetTempPath(), "map-editor-" + Guid.NewGuid().ToString("N").Substring(0, 8));
		Directory.CreateDirectory(Path.Combine(EnginePlayer.DataPath, "_Crazy Taxi", "#Data", "Map Data"));
		Scene_MapEditor.RegisterBuildingArt();
		var poolPrefab = EnginePlayer.NewPrefab("Pool");
		poolPrefab.AddComponent<MC_Object_Pool>();
		var pools = new GameObject("Pools").AddComponent<MC_Object_Pool_Manager>();
		pools.PoolPrefab = poolPrefab;
		pools.environment_material = new[] { new Material() };

		var map = new GameObject("Map");
		var manager = new GameObject("Manager");
		var holder = manager.AddComponent<MC_BuildingObjectHolder>();
		holder.mapParent = map.transform;
		holder.pool_manager = pools;
		placer = manager.AddComponent<MC_BuildingPlacement>();
		var camera = new GameObject("Camera").AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 36f;
		camera.transform.position = new Vector3(0, 50, 0);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		placer.mCamera = camera;
		placer.buildingMask = 1 << BuildingLayer;
		placer.groundMask = 1 << GroundLayer;
		placer.buildingParent = map.transform;
		placer.ObjectHolders = holder;
		var mc = manager.AddComponent<MC_Manager>();
		mc.mPlacer = placer;
		mc.mBuildingHolder = holder;

		var ground = new GameObject("Ground");
		ground.layer = GroundLayer;
		var box = ground.AddComponent<BoxCollider>();
		box.size = new Vector3(200, 1, 200);
		box.center = new Vector3(0, -0.5f, 0);
		EnginePlayer.Step();
		return holder;
	}
}
