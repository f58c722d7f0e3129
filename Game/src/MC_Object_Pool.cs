/*
 * Keeps reusable copies of one building prefab loaded from Resources. GetItem hands out the first
 * inactive copy, moving it under the caller's transform, or creates a new copy when all are in
 * use; a copy is freed by deactivating it. DeleteAllPoolItem destroys every copy and restarts the
 * numbering used in their names.
 */
using UnityEngine;
using System.Collections.Generic;

public class MC_Object_Pool : MonoBehaviour 
{
    public int BuildingID;

    public GameObject PoolPrefab;
    public int poolCount;
    public int debugPoolInitCount;

    public List<GameObject> PoolList;

    public void SetUpPool(string file_name,int buildingID)
    {
        BuildingID = buildingID;
        // This yields null when no GameObject exists at that Resources path.
        PoolPrefab = Resources.Load("Buildings Object/" + file_name) as GameObject;
    }
    public void DeleteAllPoolItem()
    {
        for (int i = 0; i < PoolList.Count; i++)
        {
            if (PoolList[i] != null)
            {
                DestroyImmediate(PoolList[i]);
            }
        }
        poolCount = 0;
        PoolList = new List<GameObject>();
    }
    public void InitStartingPool()
    {
        DeleteAllPoolItem();
        // Pre-creates debugPoolInitCount copies, deactivated so that GetItem can hand them out.
        for (int i = 0; i < debugPoolInitCount; i++)
        {
            GameObject item = SpawnNewItem(this.transform);
            item.SetActive(false);
        }
    }

    public void SpawnItem(Transform origin, Vector3 SpawnOffset = new Vector3())
    {
        GetItem(origin, SpawnOffset);
    }

    /// <summary>
    /// Reuses the first inactive item: it is reparented under origin, placed at SpawnOffset from it
    /// with no local rotation and activated. Only when none is free is a new one created.
    /// </summary>
    public GameObject GetItem(Transform origin, Vector3 SpawnOffset)
    {
        for (int i = 0; i < PoolList.Count; i++)
        {
            if (PoolList[i].gameObject != null)
            {
                if (!PoolList[i].gameObject.activeInHierarchy)
                {
                    PoolList[i].transform.SetParent(origin);
                    PoolList[i].transform.localPosition = SpawnOffset;
                    PoolList[i].transform.localRotation = Quaternion.identity;
                    PoolList[i].gameObject.SetActive(true);
                    return PoolList[i];
                }
            }
        }
        // Unlike the reuse path above, a new copy stays parented under the pool with the fixed
        // spawn rotation, and the offset is added in world space.
        GameObject spawned = SpawnNewItem(origin);
        spawned.transform.position += SpawnOffset;
        return spawned;
    }
    GameObject SpawnNewItem(Transform origin)
    {
        // The count is incremented before naming, so the first copy after a reset is named with
        // Pool_1.
        poolCount++;
        GameObject spawn = Instantiate(PoolPrefab, origin.position, Quaternion.identity);
        spawn.transform.SetParent(this.transform);
        spawn.transform.rotation = Quaternion.Euler(new Vector3(270, 90, 0));
        spawn.name = PoolPrefab.name + " Pool_" + poolCount;
        PoolList.Add(spawn);
        return spawn;
    }
}
