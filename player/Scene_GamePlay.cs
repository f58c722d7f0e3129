using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GAME_PLAY scene: a round of taxi driving. The course is a straight avenue along +z at x 40,
/// beside the city layout around the origin: the car starts at z 0, its first passenger waits at
/// z 30 and the one drop area in range of that pickup is at z 70, so a pickup and a drop-off leg are
/// driven without steering. Road cash and gold lie before the pickup; a slow car ahead in the taxi's
/// lane and oncoming cars in the lane beside it (close enough to brush the near-miss wings) come
/// from the traffic pool; the Achilles bridge, a tree and a jump pad lie past the drop area, a dead
/// end at the avenue's far end. The game UI is built in Scene_GamePlayUI.cs.
/// </summary>
public static partial class Scene_GamePlay
{
	// The layers the map editor scene uses, and one more for traffic.
	public const int GroundLayer = Scene_MapEditor.GroundLayer;
	public const int BuildingLayer = Scene_MapEditor.BuildingLayer;
	public const int TrafficLayer = 10;

	public const float Avenue = 40f;
	const float OncomingLane = Avenue + 1.6f;

	public static void Build()
	{
		RegisterCarModels();

		var camera = Wiring.MainCamera();
		Wiring.DirectionalLight();

		var ground = Place("Ground", null, new Vector3(20f, -0.5f, 200f));
		ground.layer = GroundLayer;
		Box(ground, new Vector3(120f, 1f, 700f), Vector3.zero, false);

		// Before the traffic: its spawn points ask CT_Controller.Instance whether a round runs.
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

	/// <summary>Cash and gold before the pickup; the bridge, a tree and a jump pad after the drop area.</summary>
	static void BuildRoad()
	{
		var road = Wiring.Obj("Road");
		RoadItem("Cash", road, CURRENCY.SOFT_CURRENCY, 12f);
		RoadItem("Gold", road, CURRENCY.HARD_CURRENCY, 18f);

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

	static void RoadItem(string name, GameObject road, CURRENCY currency, float z)
	{
		var item = Place(name, road, new Vector3(Avenue, 0f, z));
		Box(item, new Vector3(1.5f, 1f, 1.5f), new Vector3(0f, 0.5f, 0f), true);
		item.AddComponent<Trigger_Item>().ItemCurrency = currency;
	}

	/// <summary>
	/// The pool (before the spawn points, which take cars from it as they are enabled) and two
	/// spawn points: one slow car ahead in the taxi's lane, and oncoming cars in the next lane.
	/// </summary>
	static void BuildTraffic()
	{
		var traffic = Wiring.Obj("Traffic");
		var pool = Wiring.Obj("TrafficPool", traffic).AddComponent<CT_TrafficCarPool>();
		pool.PoolPrefabs = new List<GameObject> { TrafficCarPrefab() };

		var lane = Wiring.Obj("TrafficSpawn_Lane", traffic).AddComponent<CT_TrafficSpawnPoint>();
		lane.spawnSpots = new[] { Place("Spot_01", lane.gameObject, new Vector3(Avenue, 0.05f, 9f)).transform };

		var oncoming = Wiring.Obj("TrafficSpawn_Oncoming", traffic).AddComponent<CT_TrafficSpawnPoint>();
		var spots = new List<Transform>();
		// The first car is already close when the round starts; the others come as the taxi nears.
		for (int i = 0; i < 8; i++)
		{
			var spot = Place("Spot_0" + (i + 1), oncoming.gameObject, new Vector3(OncomingLane, 0.05f, i == 0 ? 28f : 30f + 30f * i));
			spot.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			spots.Add(spot.transform);
		}
		oncoming.spawnSpots = spots.ToArray();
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

	/// <summary>The current city's layout, placed by MC_BuildingObjectHolder from its map file.</summary>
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

		// The blank building art is the map editor scene's registration, so both scenes place the same holders.
		Scene_MapEditor.RegisterBuildingArt();
		string layout = CT_GameManager.Instance.GetCurrentMapData.Map_Layout;
		holder.Load_MapData = Wiring.Data(layout + ".txt");
		holder.LoadMap(holder.Load_MapData.text);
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
