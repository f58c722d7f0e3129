using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GAME_PLAY scene: a round of taxi driving. The course is a straight avenue along +z at x 40,
/// beside the city layout around the origin: the car starts at z 0, its first passenger waits at
/// z 30 and the one drop area in range of that pickup is at z 70, so a pickup and a drop-off leg are
/// driven without steering. Road cash and gold lie before the pickup (and cash beside the lane that
/// the car passes by); the Achilles bridge, a tree and a jump pad lie past the drop area, a dead end
/// at the avenue's far end.
/// The map is streamed as in the game: the taxi carries the map scanner, a trigger from 20 units
/// behind it to 8 ahead and 6 to each side. The avenue's map pieces are added to the city's layout:
/// a building beside it (x 35) every 10 units, and a straight road piece every 60 from z 10. The
/// scanner brings a piece's mesh in from the pools when it reaches the piece and pools it when it
/// leaves; a road piece's mesh carries a traffic spawn point with a spot in each lane, so each road
/// piece brought in during a round puts a slow car ahead in the taxi's lane and one in the oncoming
/// lane (close enough to brush the near-miss wings). It comes in nearer than the 10 units from which
/// the spawn point's timed loop spawns, so the loop adds cars only behind the taxi, until the scanner
/// leaves the piece. Road items and traffic cars that the scanner leaves behind are dropped. In play
/// the pieces' holders are triggers off the building layer, so neither the cars' bodies nor their
/// front rays meet them. The game UI is built in Scene_GamePlayUI.cs.
/// </summary>
public static partial class Scene_GamePlay
{
	// The layers the map editor scene uses, and one more for traffic.
	public const int GroundLayer = Scene_MapEditor.GroundLayer;
	public const int BuildingLayer = Scene_MapEditor.BuildingLayer;
	public const int TrafficLayer = 10;

	public const float Avenue = 40f;

	public static void Build()
	{
		RegisterCarModels();

		var camera = Wiring.MainCamera();
		Wiring.DirectionalLight();

		var ground = Place("Ground", null, new Vector3(20f, -0.5f, 200f));
		ground.layer = GroundLayer;
		Box(ground, new Vector3(120f, 1f, 700f), Vector3.zero, false);

		var controller = BuildController();
		controller.mMotor = BuildCar(camera);
		BuildLocations();
		controller.DropSpot = BuildDropSpot();
		BuildRoad();
		BuildTraffic();
		BuildParticles();
		BuildCity();

		var canvas = BuildGameUI();
		Scene_GamePlay_Debug.Build(canvas);
	}

	// ---- assets --------------------------------------------------------------------------

	/// <summary>
	/// A blank model for every car of the car data, "Player Car/&lt;Car_Name&gt;", with the passenger
	/// seat "PSGR" that CT_UIM_CarMeshGenerator shows on drop-off legs. Kept once registered.
	/// </summary>
	public static void RegisterCarModels()
	{
		foreach (var car in CT_GameManager.Instance.CarSetting_Database.CarData)
		{
			string path = "Player Car/" + car.Car_Name;
			if (Resources.Load(path) != null) continue;
			var model = EnginePlayer.NewPrefab(car.Car_Name);
			Wiring.Obj("body", model).AddComponent<MeshRenderer>();
			Wiring.Obj("PSGR", model);
			EnginePlayer.RegisterAsset(path, model);
		}
	}

	// ---- round ---------------------------------------------------------------------------

	static CT_Controller BuildController()
	{
		var go = Wiring.Obj("Controller");
		var controller = go.AddComponent<CT_Controller>();
		controller.ControllerMission = go.AddComponent<CT_Controller_Mission>();
		controller.Locations = go.AddComponent<CT_Locations>();
		controller.MinDropRange = 10f;
		controller.MaxDropRange = 60f;
		return controller;
	}

	/// <summary>
	/// The taxi: tag Player, its body box on the root, bumpers, near-miss wings, the model, the NOS
	/// and dust effects and the camera's follow point (with the main camera) as children.
	/// </summary>
	static CarMotoric_System BuildCar(Camera camera)
	{
		var car = Place("Player Car", null, new Vector3(Avenue, 0f, 0f));
		car.tag = GameParam.TAG_PLAYER;
		car.AddComponent<Rigidbody>();
		var body = Box(car, new Vector3(1f, 1f, 2f), new Vector3(0f, 0.5f, 0f), false);

		var motor = car.AddComponent<CarMotoric_System>();
		motor.groundLayer = 1 << GroundLayer;

		var front = Place("Bemper_Front", car, new Vector3(0f, 0.15f, 1.15f));
		var frontBox = Box(front, new Vector3(1f, 0.3f, 0.4f), Vector3.zero, true);
		motor.bemper_front = front.AddComponent<CarMotoric_Bemper_Front>();
		motor.bemper_front.start_ray = front.transform;
		motor.bemper_front.rayLayerMask = (1 << TrafficLayer) | (1 << BuildingLayer);

		var back = Place("Bemper_Back", car, new Vector3(0f, 0.15f, -1.15f));
		var backBox = Box(back, new Vector3(1f, 0.3f, 0.4f), Vector3.zero, true);
		motor.bemper_back = back.AddComponent<CarMotoric_Bemper_Back>();

		var scanner = Wiring.Obj("Map Scanner", car);
		scanner.tag = GameParam.TAG_MAP_SCANNER;
		Box(scanner, new Vector3(12f, 2f, 28f), new Vector3(0f, 1f, -6f), true);

		var resizer = car.AddComponent<CarMotoric_ColliderResizer>();
		resizer.col_body = body;
		resizer.col_bemper_front = frontBox;
		resizer.col_bemper_back = backBox;
		resizer.col_left_wing = Wing("Wing_Left", car, motor);
		resizer.col_right_wing = Wing("Wing_Right", car, motor);

		Wiring.Obj("Car Mesh", car).AddComponent<CT_UIM_CarMeshGenerator>().car_mat = new Material { name = "Car" };

		motor.nosParticle = Wiring.Obj("NOS Particle", car);
		motor.nosParticle.SetActive(false);
		motor.dustParticle = Wiring.Obj("Dust Particle", car);
		motor.dustParticle.SetActive(false);

		var follow = Wiring.Obj("CameraFollowPoint", car);
		var carCamera = car.AddComponent<CarMotoric_Camera>();
		carCamera.CameraFollowPoint = follow.transform;
		carCamera.maxCamDistance = 4f;
		carCamera.smoothness = 2f;
		carCamera.HitOffset = 1f;
		carCamera.AnimTime = 1f;
		camera.transform.SetParent(follow.transform, false);
		camera.transform.localPosition = new Vector3(0f, 14f, -10f);
		camera.transform.localRotation = Quaternion.Euler(50f, 0f, 0f);
		return motor;
	}

	/// <summary>A trigger beside the body that counts a traffic car leaving it as a near miss.</summary>
	static BoxCollider Wing(string name, GameObject car, CarMotoric_System motor)
	{
		var wing = Wiring.Obj(name, car);
		var box = Box(wing, new Vector3(0.75f, 0.2f, 1.6f), Vector3.zero, true);
		wing.AddComponent<CarMotoric_NearMiss>().parent_motor = motor;
		return box;
	}

	/// <summary>
	/// Where passengers wait and where they go. From the pickup at z 30 only the drop area at z 70
	/// lies in the 10 to 60 range; the one beside the pickup is too near and the one behind the
	/// start too far.
	/// </summary>
	static void BuildLocations()
	{
		var root = Wiring.Obj("Locations");
		Place("SpawnArea_01", root, new Vector3(Avenue, 0f, 30f)).AddComponent<CT_Location_SpawnArea>();
		Place("DropArea_01", root, new Vector3(Avenue, 0f, 70f)).AddComponent<CT_Location_DropArea>();
		Place("DropArea_02", root, new Vector3(Avenue + 4f, 0f, 33f)).AddComponent<CT_Location_DropArea>();
		Place("DropArea_03", root, new Vector3(Avenue, 0f, -80f)).AddComponent<CT_Location_DropArea>();
	}

	static Trigger_DropSpot BuildDropSpot()
	{
		var go = Place("DropSpot", null, new Vector3(Avenue, 0f, 30f));
		Box(go, new Vector3(4f, 2f, 4f), new Vector3(0f, 1f, 0f), true);
		var spot = go.AddComponent<Trigger_DropSpot>();
		spot.particle_pick_point = Wiring.Obj("Particle_PickPoint", go);
		spot.particle_drop_point = Wiring.Obj("Particle_DropPoint", go);
		spot.mesh_passanger = Wiring.Obj("Passenger", go);
		// The passenger just dropped stands where the car left them for a while.
		var dropped = Wiring.Obj("Passenger_Drop");
		dropped.SetActive(false);
		spot.passenger_drop = dropped.transform;
		return spot;
	}

	/// <summary>
	/// Cash and gold before the pickup, and cash beside the lane; the bridge, a tree and a jump pad
	/// after the drop area.
	/// </summary>
	static void BuildRoad()
	{
		var road = Wiring.Obj("Road");
		RoadItem("Cash", road, CURRENCY.SOFT_CURRENCY, 12f);
		RoadItem("Gold", road, CURRENCY.HARD_CURRENCY, 18f);
		RoadItem("Cash Aside", road, CURRENCY.SOFT_CURRENCY, 6f, -3f);

		var bridge = Place("Achilles Bridge", road, new Vector3(Avenue, 0f, 85f));
		Box(bridge, new Vector3(4f, 2f, 2f), new Vector3(0f, 1f, 0f), true);
		var achilles = bridge.AddComponent<Trigger_Achilles>();
		achilles.ParticleObject = Wiring.Obj("Particle", bridge);

		var tree = Place("Tree", road, new Vector3(Avenue, 0f, 95f));
		Box(tree, new Vector3(1f, 3f, 1f), new Vector3(0f, 1.5f, 0f), true);
		tree.AddComponent<Trigger_Tree>();

		var pad = Place("Jump Pad", road, new Vector3(Avenue, 0f, 105f));
		Box(pad, new Vector3(3f, 1f, 2f), new Vector3(0f, 0.5f, 0f), true);
		pad.AddComponent<Trigger_Jump>().targetPost = Place("Landing", pad, new Vector3(Avenue, 0f, 115f)).transform;

		var deadEnd = Place("Dead End", road, new Vector3(Avenue, 0f, 540f));
		Box(deadEnd, new Vector3(10f, 3f, 2f), new Vector3(0f, 1.5f, 0f), true);
		deadEnd.AddComponent<Trigger_DeadEnd>();
	}

	static void RoadItem(string name, GameObject road, CURRENCY currency, float z, float side = 0f)
	{
		var item = Place(name, road, new Vector3(Avenue + side, 0f, z));
		Box(item, new Vector3(1.5f, 1f, 1.5f), new Vector3(0f, 0.5f, 0f), true);
		item.AddComponent<Trigger_Item>().ItemCurrency = currency;
	}

	/// <summary>The traffic pool; its cars are spawned by the road pieces' spawn points (BuildCity).</summary>
	static void BuildTraffic()
	{
		var traffic = Wiring.Obj("Traffic");
		var pool = Wiring.Obj("TrafficPool", traffic).AddComponent<CT_TrafficCarPool>();
		pool.PoolPrefabs = new List<GameObject> { TrafficCarPrefab() };
	}

	/// <summary>
	/// A traffic car: tag Tag_Traffic on the traffic layer, a body that the taxi can knock away, the
	/// point its front ray starts from, and the scanner ahead of it that stops it for the taxi.
	/// </summary>
	static GameObject TrafficCarPrefab()
	{
		var car = EnginePlayer.NewPrefab("Traffic Car");
		car.tag = GameParam.TAG_TRAFFIC;
		car.layer = TrafficLayer;
		var body = car.AddComponent<Rigidbody>();
		body.mass = 20f;
		var motor = car.AddComponent<CT_TrafficCarMotor>();
		motor.mRigid = body;
		motor.mCollider = Box(car, new Vector3(1f, 1f, 2f), new Vector3(0f, 0.5f, 0f), false);
		motor.bemperCastPoint = Place("BemperCastPoint", car, new Vector3(0f, 0.5f, 1.1f)).transform;
		motor.groundLayer = 1 << GroundLayer;
		motor.frontLayer = 1 << BuildingLayer;

		var scanner = Place("Scanner", car, Vector3.zero);
		Box(scanner, new Vector3(0.9f, 1f, 2f), new Vector3(0f, 0.5f, 2.1f), true);
		motor.trafficScanner = scanner.AddComponent<CT_TrafficCarScanner>();
		return car;
	}

	/// <summary>One pool per GAME_PARTICLES_TYPE, in the enum's order, each of a blank effect.</summary>
	static void BuildParticles()
	{
		var spawner = Wiring.Obj("Particles").AddComponent<CT_ParticleSpawner>();
		var names = System.Enum.GetNames(typeof(GAME_PARTICLES_TYPE));
		spawner.ParticleList = new CT_Particle_Pool[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			var pool = Wiring.Obj("Pool_" + names[i], spawner.gameObject).AddComponent<CT_Particle_Pool>();
			pool.PoolPrefabs = new List<GameObject> { EnginePlayer.NewPrefab("FX_" + names[i]) };
			pool.debugPoolInitCount = 2;
			spawner.ParticleList[i] = pool;
		}
	}

	/// <summary>
	/// The current city's layout, placed by MC_BuildingObjectHolder from its map file, and the
	/// avenue's pieces with it (ids that every city's layout uses, so their holders and pools exist).
	/// </summary>
	static void BuildCity()
	{
		var city = Wiring.Obj("City");
		var holder = city.AddComponent<MC_BuildingObjectHolder>();
		holder.mapParent = Wiring.Obj("Map", city).transform;

		var poolPrefab = EnginePlayer.NewPrefab("Building Pool");
		poolPrefab.AddComponent<MC_Object_Pool>();
		holder.pool_manager = Wiring.Obj("Pools", city).AddComponent<MC_Object_Pool_Manager>();
		holder.pool_manager.PoolPrefab = poolPrefab;
		holder.pool_manager.environment_material = new[] { new Material { name = "City" } };

		RegisterCityArt();
		string layout = CT_GameManager.Instance.GetCurrentMapData.Map_Layout;
		holder.Load_MapData = Wiring.Data(layout + ".txt");
		holder.LoadMap(holder.Load_MapData.text);

		var avenue = new List<DH_BuildingData>();
		for (int i = 0; i < 54; i++)
			avenue.Add(new DH_BuildingData { building_id = (int)BUILDIING_NAMES.BUILDING_SMALL + i % 3, building_post = new Vector3(Avenue - 5f, 0f, 10f * i) });
		for (float z = 10f; z < 540f; z += 60f)
			avenue.Add(new DH_BuildingData { building_id = (int)BUILDIING_NAMES.ROAD_STRAIGHT, building_post = new Vector3(Avenue, 0f, z) });
		holder.GenerateMap(avenue);
	}

	/// <summary>
	/// The map editor scene's blank building art, registered afresh and made the art of play: each
	/// holder a trigger on the default layer, and the straight road's mesh with a traffic spawn point,
	/// a spot in the taxi's lane and one in the oncoming lane, 1.6 to its right.
	/// </summary>
	static void RegisterCityArt()
	{
		Scene_MapEditor.RegisterBuildingArt();
		foreach (BUILDIING_NAMES n in System.Enum.GetValues(typeof(BUILDIING_NAMES)))
		{
			var piece = (GameObject)Resources.Load("Buildings Holder/Pool_Holder_" + ((int)n).ToString("D3") + "_" + n);
			piece.layer = 0;
			piece.GetComponent<BoxCollider>().isTrigger = true;
		}
		var road = (GameObject)Resources.Load("Buildings Object/MP_000_" + BUILDIING_NAMES.ROAD_STRAIGHT);
		var spawn = road.AddComponent<CT_TrafficSpawnPoint>();
		var oncoming = Place("Spot_Oncoming", road, new Vector3(1.6f, 0.05f, 0f));
		oncoming.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		spawn.spawnSpots = new[] { Place("Spot_Lane", road, new Vector3(0f, 0.05f, 0f)).transform, oncoming.transform };
	}

	// ---- helpers ---------------------------------------------------------------------------

	/// <summary>A new object at a world position, under parent when one is given.</summary>
	static GameObject Place(string name, GameObject parent, Vector3 position)
	{
		var go = Wiring.Obj(name, parent);
		go.transform.position = position;
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, bool trigger)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		box.isTrigger = trigger;
		return box;
	}
}
