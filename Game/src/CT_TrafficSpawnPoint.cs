/*
 * Keeps track of the traffic cars each spawn point creates. On enable it repools the cars it
 * spawned before, places one car on every spot, and starts a spawn loop if the game is already
 * running. Every 0.6 to 1 second the loop picks a random spot, never the same one twice in a row
 * when there are two or more. A car is spawned there only if the spot's distance to the player
 * lies inside the configured band. The loop ends once the game is no longer started, and game end
 * repools this point's cars.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CT_TrafficSpawnPoint : MonoBehaviour {
	
	public Transform[] spawnSpots;
	public List<CT_TrafficCarMotor> TrafficCarList;

	int lastIndex = -1;
	int UniqueRandomIndex
	{
		get {
			int randomIndex = 0;
			while (true) {
				randomIndex = Random.Range (0, spawnSpots.Length);
				// With a single spot the repeat check is skipped, so index 0 is returned every
				// time.
				if (randomIndex != lastIndex || spawnSpots.Length < 2) break;
			}
			lastIndex = randomIndex;
			return randomIndex;			
		}
	}
		
	bool canSpawnCars;

	void OnEnable()
	{
		lastIndex = -1;
		CT_Event.OnGameEndedE += OnGameEnd;
		this.StartSpawning ();
	}
		
	void OnDisable()
	{
		CT_Event.OnGameEndedE -= OnGameEnd;
	}

	void StartSpawning()
	{
		canSpawnCars = true;
		DisableAllTrafficOnThis ();
		SpawnAllSpot ();
		// The loop is started only here, so a point enabled before the game starts gets just the
		// initial fill.
		if (CT_Controller.Instance && CT_Controller.Instance.isGameStarted)
			SpawningTraffic ();
	}
		
	void OnGameEnd(GAME_END_TYPE type)
	{
		DisableAllTrafficOnThis ();
	}

	void DisableAllTrafficOnThis()
	{
		for (int i = 0; i < TrafficCarList.Count; i++) {
			TrafficCarList [i].Repool ();
		}
		// The list is replaced, so repooled cars are no longer tracked by this point.
		TrafficCarList = new List<CT_TrafficCarMotor>();
	}

	float RandomWaitTime
	{
		get {
			return Random.Range (0.6f , 1f);
		}
	}

	void SpawnAllSpot()
	{
		for (int i = 0; i < spawnSpots.Length; i++) {
			SpawnCar (spawnSpots [i]);
		}
	}
		
	void SpawningTraffic()
	{
		StartCoroutine (SpawnLoop ());
	}

	IEnumerator SpawnLoop()
	{
		while (canSpawnCars) {
			SpawnTraffic ();
			yield return new WaitForSeconds (RandomWaitTime);
		}
	}

	void SpawnTraffic()
	{      
		// Once the game isn't running, the flag drops and the loop exits; only a later enable
		// restarts it.
		if (!CT_Controller.Instance.isGameStarted) {
			canSpawnCars = false;
			return;
		}
		var target = spawnSpots [UniqueRandomIndex];
		var currentDistanceToPlayer = Vector3.Distance (target.position, CT_Controller.Instance.mMotor.transform.position);
		if (currentDistanceToPlayer > GameParam.TRAFFIC_SWPAN_MIN_DISTANCE_TO_PLAYER && currentDistanceToPlayer < GameParam.TRAFFIC_SWPAN_MAX_DISTANCE_TO_PLAYER) {
			SpawnCar (target);
		}
	}

	void SpawnCar(Transform targetSpot)
	{
		var pooledCar = CT_TrafficCarPool.Instance.GetItem (targetSpot);
		// GetItem returns null when every pooled car is in use; that spot is then skipped.
		if (pooledCar != null) {
			var carMotor = pooledCar.GetComponent<CT_TrafficCarMotor> ();
			carMotor.StartThisCar ();
			TrafficCarList.Add (carMotor);
		}
	}

}
