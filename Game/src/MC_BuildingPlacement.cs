/*
 * Handles mouse and keyboard editing of buildings. The left button places the current building
 * prefab, or a randomly chosen one, snapped to a grid. The right button picks, drags and releases
 * a placed building, and keys rotate, delete or switch random mode. New and deleted buildings go
 * through MC_Manager.Instance, which forwards them to the map holder so that saves include them.
 * Positions come from raycasts from mCamera through the cursor, against groundMask for placement
 * and buildingMask for picking.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class MC_BuildingPlacement : MonoBehaviour
{
    [Header("Placement Settings")]
    public bool isSpawnFromRandomList = false;
    public Camera mCamera;
    public LayerMask buildingMask;
    public LayerMask groundMask;
    public GameObject ObjectToSpawn;
    public Transform SelectedBuilding;
    public Transform buildingParent;
    /// <summary>
    /// All input in Update is ignored while this is false; MC_Manager.SetPlacementMouse sets it.
    /// </summary>
    public bool isCanMousePress = true;

    public float gridSize = 1;
    public float tergetY;

    private MC_BuildingData_Holder lastSelectedData;

    public Vector3 debugOriginalSpot, debugSnapSpot;
    /// <summary>
    /// Orientation reused for the next spawned building; each rotation and each spawn updates it.
    /// </summary>
    public Quaternion lastRotation;

    [Header("Scene Reference")]
    public MC_BuildingObjectHolder ObjectHolders;

    [Header("Random List Data")]
    public TextAsset RandomListData;
    public string RandomListSaveName;
    public List<BUILDIING_NAMES> RandomSpawnList;

    [HideInInspector]
    public int lastIndex = -1;

    void Start()
    {
        lastRotation = Quaternion.identity;
    }

    void Update()
    {
        if (isCanMousePress)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                SpawnBuilding();
            }
            if (Input.GetKeyDown(KeyCode.Mouse1))
            {
                SelectBuilding();
            }

            if (Input.GetKey(KeyCode.Mouse1))
            {
                DragBuilding();
            }

            // Releasing the right button clears SelectedBuilding, so rotate and delete act only
            // while the button is held or on a building just placed with the left button.
            if (Input.GetKeyUp(KeyCode.Mouse1))
            {
                DropBuilding();
            }

            if (Input.GetKeyDown(KeyCode.R))
            {
                isSpawnFromRandomList = !isSpawnFromRandomList;
            }

            if (Input.GetKeyDown(KeyCode.Q))
            {
                RotateBuildingLeft();
            }
            if (Input.GetKeyDown(KeyCode.E))
            {
                RotateBuildingRight();
            }

            if (Input.GetKeyDown(KeyCode.X))
            {
                DeleteSelected();
            }
        }
    }

    GameObject GetRandomObject
    {
        get {
            BUILDIING_NAMES buildingName = RandomSpawnList[UniqueRandomIndex];
            // Holder i belongs to MapLegends[i]; an id the loaded map has no holder for gives none.
            int holderIndex = ObjectHolders.MapLegends.IndexOf((int)buildingName);
            return holderIndex < 0 ? null : ObjectHolders.BuildingHolderList[holderIndex];
        }
    }
    /// <summary>
    /// Draws a random position in RandomSpawnList and retries until it differs from lastIndex; a
    /// list with fewer than two entries accepts the first draw. SpawnBuilding calls this only when
    /// the list is not empty.
    /// </summary>
    int UniqueRandomIndex
    {
        get {
            int random = 0;
            while (true)
            {
                random = Random.Range(0, RandomSpawnList.Count);
                if (random != lastIndex || RandomSpawnList.Count < 2)
                {
                    break;
                }
            }
            lastIndex = random;
            return random;
        }
    }

    public void LoadRandomList()
    {
        // The current list is left untouched when no text asset is assigned.
        if (RandomListData != null)
            this.RandomSpawnList = JsonConvert.DeserializeObject<List<BUILDIING_NAMES>>(RandomListData.ToString());
    }
    public void SaveRandomList()
    {
        // A null or empty list is refused with an error and no file is written.
        if (this.RandomSpawnList != null && this.RandomSpawnList.Count > 0)
        {
            string content = JsonConvert.SerializeObject(RandomSpawnList);
            string path = Application.dataPath + "/_Crazy Taxi/#Data/Random Map Object List/" + RandomListSaveName + ".txt";
            File.WriteAllText(path, content);
            Debug.Log("Save Random Object List");
        }
        else
        {
            Debug.LogError("Random Object List Is Empty");
        }
    }

    void RotateBuildingLeft()
    {
        if (SelectedBuilding)
        {
            // Q turns the building by +90 degrees about the Y axis and E by -90; either way the
            // resulting local rotation is kept for the next spawn.
            SelectedBuilding.Rotate(new Vector3(0, 90, 0));
            lastRotation = SelectedBuilding.localRotation;
        }
    }
    void RotateBuildingRight()
    {
        if (SelectedBuilding)
        {
            SelectedBuilding.Rotate(new Vector3(0, -90, 0));
            lastRotation = SelectedBuilding.localRotation;
        }
    }
    void DeleteSelected()
    {
        if (SelectedBuilding)
        {
            // Deletion goes through the manager, so the building leaves the holder's tracked list
            // at the same time its object is destroyed.
            MC_Manager.Instance.DeleteBuilding(SelectedBuilding.gameObject);
            SelectedBuilding = null;
        }
    }

    void SpawnBuilding()
    {
        // Nothing is placed where the cursor ray already hits something on buildingMask.
        if (CheckIsGridHitBuilding())
        {
            return;
        }

        if (isSpawnFromRandomList && RandomSpawnList.Count > 0)
        {
            // The random pick replaces ObjectToSpawn and stays there after random mode is switched
            // off; a pick with no holder gives null, and then nothing is spawned.
            ObjectToSpawn = GetRandomObject;
        }

        if (ObjectToSpawn)
        {
            GameObject newObj = Instantiate(ObjectToSpawn, transform.position, Quaternion.identity);
            newObj.transform.SetParent(buildingParent);
            newObj.transform.localRotation = lastRotation;
            newObj.transform.localScale = Vector3.one;
            newObj.transform.localPosition = Vector3.zero;
            newObj.name = ObjectToSpawn.name;

            // The new building becomes the selection, so Q, E or X apply to it right after it is
            // placed.
            SelectedBuilding = newObj.transform;
            lastSelectedData = newObj.GetComponent<MC_BuildingData_Holder>();
            lastRotation = SelectedBuilding.localRotation;
            MC_Manager.Instance.AddNewBuilding(newObj.GetComponent<MC_BuildingData_Holder>());

            Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // If the ray misses the ground, the building stays at buildingParent's origin because
            // its local position was zeroed.
            if (Physics.Raycast(ray, out hit, 1000, groundMask))
            {
                SelectedBuilding.position = RoundGridPost(hit.point, gridSize);
            }
        }
    }
    bool CheckIsGridHitBuilding()
    {
        bool Result;

        Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000, buildingMask))
        {
            Result = true;
        }
        else
        {
            Result = false;
        }

        return Result;
    }

    void DropBuilding()
    {
        SelectedBuilding = null;
    }

    void DragBuilding()
    {
        if (!SelectedBuilding)
            return;

        Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000, groundMask))
        {
            Debug.DrawLine(ray.origin, hit.point);
            debugOriginalSpot = hit.point;
            SelectedBuilding.position = RoundGridPost(hit.point, gridSize);
            debugSnapSpot = SelectedBuilding.position;
            // The stored record position gets the same snapped value as the transform.
            lastSelectedData.GetData().building_post = RoundGridPost(hit.point, gridSize);
        }
    }

    void SelectBuilding()
    {
        Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000, buildingMask))
        {
            // If the ray misses, the previous selection is kept.
            SelectedBuilding = hit.collider.transform;
            lastSelectedData = hit.collider.GetComponent<MC_BuildingData_Holder>();
        }
    }

    Vector3 RoundGridPost(Vector3 original_post, float gridSize)
    {
        float x, z;
        float half_size = gridSize * 0.5f;
        // Snaps to multiples of half the grid size: with gridSize 1, an x of 1.3 becomes
        // round(2.6) times 0.5, which is 1.5. Y is always replaced by tergetY.
        x = Mathf.Round(original_post.x / half_size) * half_size;
        z = Mathf.Round(original_post.z / half_size) * half_size;
        return new Vector3(x, tergetY, z);
    }
}
