/*
 * Creates one MC_Object_Pool per building type and hands out building meshes from them.
 * GenerateNeededPool builds pools in the order of the given legend list and stores that list.
 * GetBuildingMesh and ReturnPoolObject find a pool by an id's position in MapLegends, so their
 * lookups line up with building_pools only after that call. Start picks one environment material
 * at random, and GetBuildingMesh applies it to every mesh it hands out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MC_Object_Pool_Manager : MonoBehaviour 
{
	public static MC_Object_Pool_Manager Instance;
    public GameObject PoolPrefab;
    public Material currentMaterial;
    public Material[] environment_material;

    public List<MC_Object_Pool> building_pools;
    public List<int> MapLegends;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // The exclusive upper bound lets any index of environment_material be chosen; an empty
        // array makes the next line throw.
        int random = UnityEngine.Random.Range(0, environment_material.Length);
        currentMaterial = environment_material[random];
    }

    public void GenerateNeededPool(List<int> map_legends)
    {
        MapLegends = map_legends;
        // Every existing pool and its items are destroyed first, so repeated calls never stack
        // pools.
        DeletePoolList();
        for (int i = 0; i < MapLegends.Count; i++)
        {
            GameObject pool = Instantiate(PoolPrefab, transform.position, Quaternion.identity);
            pool.transform.SetParent(this.transform);
            pool.transform.localPosition = Vector3.zero;
            pool.transform.localRotation = Quaternion.identity;
            pool.transform.localScale = Vector3.one;
            // A legend of 7 gives the suffix 007 followed by the BUILDIING_NAMES name for 7; the
            // file name uses the same pattern with MP_ in place of Pool_.
            pool.name = "Pool_" + MapLegends[i].ToString("D3") + "_" + (BUILDIING_NAMES)MapLegends[i];
            string file_name = "MP_" + MapLegends[i].ToString("D3") + "_" + (BUILDIING_NAMES)MapLegends[i];

            MC_Object_Pool mPool = pool.GetComponent<MC_Object_Pool>();
            mPool.SetUpPool(file_name, MapLegends[i]);
            building_pools.Add(mPool);
        }
    }
    public void GenerateAllPools()
    {
        building_pools = new List<MC_Object_Pool>();
        // Creates one pool per enum name, using the loop index as the id; MapLegends is left
        // unchanged.
        for (int i = 0; i < Enum.GetNames(typeof(BUILDIING_NAMES)).Length; i++)
        {
            GameObject pool = Instantiate(PoolPrefab, transform.position, Quaternion.identity);
            pool.transform.SetParent(this.transform);
            pool.transform.localPosition = Vector3.zero;
            pool.transform.localRotation = Quaternion.identity;
            pool.transform.localScale = Vector3.one;
            pool.name = "Pool_" + i.ToString("D3") + "_" + (BUILDIING_NAMES)i;
            string file_name = "MP_" + i.ToString("D3") + "_" + (BUILDIING_NAMES)i;

            MC_Object_Pool mPool = pool.GetComponent<MC_Object_Pool>();
            mPool.SetUpPool(file_name,i);
            building_pools.Add(mPool);
        }
    }

    public void DeletePoolList()
    {
        for (int i = 0; i < building_pools.Count; i++)
        {
            building_pools[i].DeleteAllPoolItem();
            DestroyImmediate(building_pools[i].gameObject);
        }
        building_pools = new List<MC_Object_Pool>();
    }
    int GetBuildingIndex(int buildingID)
    {
        // Returns -1 for an id not in MapLegends, and indexing building_pools with -1 throws.
        int currentIndex = -1;
        for (int i = 0; i < MapLegends.Count; i++)
        {
            if (MapLegends[i] == buildingID)
            {
                currentIndex = i;
                break;
            }
        }
        return currentIndex;
    }
    public GameObject GetBuildingMesh(Transform origin,int building_id)
    {
        GameObject BuildingMesh = building_pools[GetBuildingIndex(building_id)].GetItem(origin,Vector3.zero);
        MeshRenderer[] componenMeshRenderer = BuildingMesh.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < componenMeshRenderer.Length; i++)
        {
            // Replaces every renderer's material, so a reused mesh always shows the current
            // environment material.
            componenMeshRenderer[i].material = currentMaterial;
        }
        return BuildingMesh;
    }

    public void ReturnPoolObject(Transform pool_transform, int building_id)
    {
        // This only reparents; the object stays active, and GetItem reuses it only after it has
        // been deactivated.
        pool_transform.SetParent(building_pools[GetBuildingIndex(building_id)].transform);
    }

    public void DeletePoolItems()
    {
        for (int i = 0; i < building_pools.Count; i++)
        {
            building_pools[i].DeleteAllPoolItem();
        }
    }
    public void InitAllStartingPool()
    {
        for (int i = 0; i < building_pools.Count; i++)
        {
            building_pools[i].InitStartingPool();
        }
    }
}
