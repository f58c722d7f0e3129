/*
 * While enabled, answers each location-gathering request by reporting its own Transform as a
 * drop-off point.
 */
using UnityEngine;

public class CT_Location_DropArea : MonoBehaviour {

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
        CT_Event.AddLocations_Drop(this.transform);
    }
}
