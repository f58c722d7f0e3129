/*
 * Keeps a fixed set of 30 traffic cars under this object, reachable through the static Instance
 * set in Awake. Start builds them as inactive copies of randomly chosen prefabs. GetItem hands out
 * the first inactive one, placed at the given spot and activated, or null when all are in use,
 * since the pool never grows. Cars come back by deactivating themselves and reparenting here.
 */
using UnityEngine;
using System.Collections.Generic;

public class CT_TrafficCarPool : MonoBehaviour {

	public static CT_TrafficCarPool Instance;

	public List<GameObject> PoolPrefabs;
	public int poolCount;

	private int maxPool;
	public List<GameObject> PoolList;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		maxPool = 30;
		InitStartingPool ();
	}

	public void DeleteAllPoolItem(){
	
		for (int i = 0; i < PoolList.Count; i++) {
			// Entries destroyed elsewhere are skipped instead of being destroyed twice.
			if (PoolList[i] != null)
				DestroyImmediate (PoolList [i]);
		}
	
		poolCount = 0;
		// A fresh list replaces the old one rather than clearing it.
		PoolList = new List<GameObject>();

	}

	public void InitStartingPool(){
		DeleteAllPoolItem ();
		for (int x = 0; x < maxPool; x++) {
			SpawnNewItem (this.transform).SetActive (false);
		}
	}

	public GameObject GetItem( Transform origin , Vector3 SpawnOffset = new Vector3 ()){

		for (int i = 0; i < PoolList.Count; i++) {

			if (PoolList[i].gameObject != null && !PoolList [i].gameObject.activeInHierarchy) {
				PoolList[i].transform.SetParent(this.transform);
				PoolList [i].transform.position = origin.position;
				PoolList [i].transform.rotation = origin.rotation;
				PoolList [i].gameObject.SetActive (true);
				return PoolList [i];
			}
		}

		return null;
	}

	GameObject SpawnNewItem( Transform origin  ){
		poolCount ++;
		// The integer overload excludes its upper bound, so any prefab index can be chosen; an
		// empty prefab list makes the lookup below throw.
		var randomPrefab = Random.Range( 00 , PoolPrefabs.Count);
		var prefab = PoolPrefabs [randomPrefab];

		var spawn = Instantiate ( prefab , origin.position , Quaternion.identity);
		spawn.transform.SetParent (this.transform);
		spawn.transform.position = origin.position;
		spawn.transform.rotation = origin.rotation;
		// poolCount numbers the copies, e.g. the seventh becomes its prefab name plus " Pool_7";
		// DeleteAllPoolItem restarts the count.
		spawn.name = prefab.name + " Pool_" + poolCount.ToString() ;
		PoolList.Add (spawn);
		return spawn;
	}

}
