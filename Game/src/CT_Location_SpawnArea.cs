/*
 * While enabled, answers each location-gathering request by reporting its own Transform as a spawn
 * point.
 */
using UnityEngine;

public class CT_Location_SpawnArea : MonoBehaviour {

    void OnEnable()
    {
        CT_Event.OnGetAllSpawnLocatinsE += AddLocations;
    }

    void OnDisable()
    {
        CT_Event.OnGetAllSpawnLocatinsE -= AddLocations;
    }

    void AddLocations()
    {
        CT_Event.AddLocations_Spawn(this.transform);
    }
}
