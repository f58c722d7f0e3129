/*
 * Holds the spawn and drop-off Transforms collected through CT_Event and draws random ones for new
 * missions. The lists start fresh on ClearSpawnLocations and fill as areas answer
 * GetAllSpawnLocatins. Each draw also records the chosen point in CurrentSpawnPoint or
 * CurrentDropOff.
 */
using UnityEngine;
using System.Collections.Generic;

public class CT_Locations : MonoBehaviour {
    public Transform CurrentSpawnPoint;
    public Transform CurrentDropOff;
    public List<Transform> DropOffLocations;
    public List<Transform> SpawnLocations;

    void OnEnable()
    {
        CT_Event.OnClearSpawnLocationsE += ClearSpawnLocations;
        CT_Event.OnAdd_Spawn_LocationE += AddSpawnArea;
        CT_Event.OnAdd_Drop_LocationE += AddDropArea;
    }

    void OnDisable()
    {
        CT_Event.OnClearSpawnLocationsE -= ClearSpawnLocations;
        CT_Event.OnAdd_Spawn_LocationE -= AddSpawnArea;
        CT_Event.OnAdd_Drop_LocationE -= AddDropArea;
    }

    public void ClearSpawnLocations()
    {
        // Replaces the lists rather than clearing them, so list references taken earlier keep
        // their old contents.
        DropOffLocations = new List<Transform>();
        SpawnLocations = new List<Transform>();
    }

    void AddDropArea(Transform drop_transform)
    {
        // The Contains check keeps a repeated gathering pass from adding the same area twice.
        if(!DropOffLocations.Contains(drop_transform))
        {
            DropOffLocations.Add(drop_transform);
        }
    }

    void AddSpawnArea(Transform spawn_area)
    {
        if (!SpawnLocations.Contains(spawn_area))
        {
            SpawnLocations.Add(spawn_area);
        }
    }

    public Transform GetRandomSpawnPost()
    {
        // Unity's integer Random.Range excludes its maximum, so the index runs from 0 to Count-1.
        int rndNum = Random.Range(0, SpawnLocations.Count);
        CurrentSpawnPoint = SpawnLocations[rndNum];
        return CurrentSpawnPoint;
    }

    public Vector3 GetRandomDropAreaPost()
    {
        int rndNum = Random.Range(0, DropOffLocations.Count);
        CurrentDropOff = DropOffLocations[rndNum];
        return CurrentDropOff.position;
    }

    public Vector3 GetRandomDropAreaPostInRange(Vector3 carPost, float minRange, float maxRange)
    {
        // Each miss redraws by recursing until a drawn point's distance lies within both bounds,
        // inclusive. With no point in range at all, any drop-off point is taken instead.
        if (!DropOffLocations.Exists(d => Vector3.Distance(carPost, d.position) >= minRange
            && Vector3.Distance(carPost, d.position) <= maxRange))
        {
            return GetRandomDropAreaPost();
        }
        // Past the Exists check, at least one point qualifies, so each draw has at least a
        // 1-in-Count chance of landing in range.
        int rndNum = Random.Range(0, DropOffLocations.Count);
        float distance = Vector3.Distance(carPost, DropOffLocations[rndNum].position);

        if (distance >= minRange && distance <= maxRange)
        {
            // CurrentDropOff is updated only on a draw that lands in range.
            CurrentDropOff = DropOffLocations[rndNum];
            return DropOffLocations[rndNum].position;
        }
        else
        {
            return GetRandomDropAreaPostInRange(carPost,minRange,maxRange);
        }
    }

}
