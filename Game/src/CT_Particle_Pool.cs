/*
 * Keeps a reusable set of GameObjects, each made from a randomly chosen prefab and parented under
 * this object. Start fills the pool with inactive items through InitStartingPool. GetItem then
 * reactivates the first inactive item at the requested position, or creates and registers a new
 * one when every item is active. PoolList is the shared state, and activeInHierarchy is the only
 * free/busy flag, so a caller returns an item just by deactivating it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CT_Particle_Pool : MonoBehaviour {

	public List<GameObject> PoolPrefabs;

	/// <summary>
	/// Running count used only to number new item names; it goes back to zero whenever the pool is
	/// cleared.
	/// </summary>
	public int poolCount;
	public int debugPoolInitCount;
	public List<GameObject> PoolList;
	void Start ()
	{
		InitStartingPool ();
	}
	
	// =====================================================
	// OBJECT POOL METHOD
	// =====================================================
	public void DeleteAllPoolItem ()
	{
		for (int i = 0; i < PoolList.Count; i++) {
			if (PoolList [i] != null) {
				DestroyImmediate (PoolList [i]);	
			}
		}
		
		poolCount = 0;
		PoolList = new List<GameObject> ();
	}
	
	public void InitStartingPool ()
	{
		DeleteAllPoolItem ();

		// Items are made at this object's position and switched off at once, so early GetItem
		// calls can reuse them instead of instantiating.
		for (int i = 0; i < debugPoolInitCount; i++) {
			
			// SPAWN NEW ITEM
			SpawnNewItem (transform.position).SetActive (false);
		}
	}
	
	public void SpawnItem (Vector3 spawn_post, Vector3 SpawnOffset = new Vector3 ())
	{
		GetItem (spawn_post, SpawnOffset);
	}

	public GameObject GetItem (Vector3 spawn_post, Vector3 SpawnOffset = new Vector3 ())
	{
		for (int i = 0; i < PoolList.Count; i++) {
			// Inactive means free. A reused item is re-parented and its rotation reset because the
			// previous user may have moved or rotated it.
			if (PoolList [i].gameObject != null && !PoolList [i].gameObject.activeInHierarchy) {
				PoolList [i].transform.SetParent (this.transform);
				PoolList [i].transform.position = spawn_post;
				PoolList [i].transform.rotation = Quaternion.identity;
				PoolList [i].gameObject.SetActive (true);
				return PoolList [i];
			}
		}

		return SpawnNewItem (spawn_post);
	}

	/// <summary>
	/// SPAWN NEW ITEM BASED ON PREFABS
	/// </summary>
	/// <param name="spawn_post">Spawn post.</param>
	private GameObject SpawnNewItem (Vector3 spawn_post)
	{
		poolCount = poolCount + 1;

		// The integer overload of Random.Range excludes the upper bound, so the index stays within
		// the list. If PoolPrefabs is empty, Range returns 0 and the indexer throws.
		int random_index = UnityEngine.Random.Range (0, PoolPrefabs.Count);
		GameObject poolPrefab = PoolPrefabs [random_index];

		GameObject newPoolItem = Instantiate (poolPrefab, spawn_post, Quaternion.identity);
		newPoolItem.transform.SetParent (this.transform);
		newPoolItem.transform.position = spawn_post;
		newPoolItem.transform.rotation = Quaternion.identity;
		// For example, the third item made from a prefab named Smoke is named "Smoke Pool_3".
		newPoolItem.name = poolPrefab.name + " Pool_" + (poolCount).ToString ();

		PoolList.Add (newPoolItem);
		return newPoolItem;
	}
}
