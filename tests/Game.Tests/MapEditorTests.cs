using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Steps;
using Object = UnityEngine.Object;

// The map editor, through the scene the player builds.
public class MapEditorTests
{
	[Fact]
	public void EditALayoutInTheScene_AndItsSaveLoadsBackTheSame()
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
		// Opened again, the window shows the shortcut kept, and closing writes it again.
		player.Execute("key Space");
		player.Execute("wait 0.3");
		Assert.Contains("Canvas/Window/Shortcuts/Shortcut_0/Content: 007_BUILDING_SMALL", player.Execute("screen"));
		player.Execute("key Space");
		player.Execute("wait 0.3");
		Assert.Contains("\"building_name\":\"007_BUILDING_SMALL\"",
			File.ReadAllText(Path.Combine(Scene_MapEditor.EditorData, "ShortcutData.txt")));

		// Key 1 and a left click place it snapped where the pointer meets the ground; Q turns it.
		player.Execute("key Alpha1");
		player.Execute(Mouse(5.3f, 4.6f));
		player.Execute("key Mouse0");
		player.Execute("key Q");
		var placed = holder.BuildingsOnMap[16];
		// A click on a building places nothing.
		player.Execute("key Mouse0");
		Assert.Equal(17, holder.BuildingsOnMap.Count);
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
		// A right drag that starts on bare ground takes the piece just placed, and its data alone.
		player.Execute(Mouse(-10f, 10f));
		player.Execute("key Mouse0");
		var last = holder.BuildingsOnMap[17];
		player.Execute(Mouse(-12.5f, 12.5f));
		player.Execute("hold Mouse1");
		player.Execute(Mouse(-15f, 15f));
		player.Execute("wait 0.05");
		player.Execute("release Mouse1");
		Assert.True(last.transform.position == new Vector3(-15f, 0f, 15f) && last.mData.building_post == last.transform.position);
		Assert.True(placed.mData.building_post == new Vector3(7.5f, 0f, 7.5f), placed.mData.building_post.ToString());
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

		// The grid lays out its tiles; LeftControl has TempGetBuildingID look up id 4 among [0, 3, 4, 7, ...],
		// and 5, not among them, gives -1.
		player.Execute("call Grid GenerateGrids");
		Assert.Equal(100, EnginePlayer.Find("Grid/Tiles").transform.childCount);
		var temp = Object.FindObjectOfType<TempGetBuildingID>();
		player.Execute("key LeftControl");
		Assert.Equal(2, temp.debugPoolIndex);
		temp.debugBuildingID = 5;
		player.Execute("key LeftControl");
		Assert.Equal(-1, temp.debugPoolIndex);

		// A layout loaded as a round loads it holds only its own pieces; a random pick places the one picked.
		player.Execute("scene MAP_EDITOR");
		player.Execute("wait 0.1");
		holder = Object.FindObjectOfType<MC_BuildingObjectHolder>();
		holder.LoadMap(holder.Load_MapData.text);
		var placement = Object.FindObjectOfType<MC_BuildingPlacement>();
		int pieces = holder.BuildingsOnMap.Count;
		player.Execute("key R");
		player.Execute(Mouse(-7.5f, 7.5f));
		player.Execute("key Mouse0");
		Assert.Equal(pieces + 1, holder.BuildingsOnMap.Count);
		Assert.Equal((int)placement.RandomSpawnList[placement.lastIndex], IdOf(holder.BuildingsOnMap.Last().name));
	}

	// Screen pixel where the scene's isometric camera meets the ground at (x, 0, z): 18 pixels a unit.
	static string Mouse(float x, float z) => string.Format(System.Globalization.CultureInfo.InvariantCulture,
		"mouse {0} {1}", 640f + 18f * (x - z) / 1.41421356f, 360f + 9f * (x + z));

	static int IdOf(string name) => int.Parse(name.Substring("Pool_Holder_".Length, 3));
}
