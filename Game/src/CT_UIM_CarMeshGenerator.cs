/*
 * Swaps the car model shown under this object whenever a car-generation event arrives. A prefab is
 * loaded from Resources by car name, the previous instance is destroyed, and the new one is
 * parented here, given materials and tweened from a fixed offset to a target post. GenerateMesh
 * stores car_data and newMeshPrefab before GenerateMeshByName reads them. GenerateDebugMesh sets
 * only the prefab, so a UI-mode move uses car_data from the last GenerateMesh call. currentCarName
 * records the last built car so that repeated requests for it are skipped, and a separate event
 * toggles the passenger child.
 */
using UnityEngine;
using DG.Tweening;

public class CT_UIM_CarMeshGenerator : MonoBehaviour 
{
	/// <summary>
	/// Picks the move target: car_data's UI post when true, the local origin when false.
	/// </summary>
	public bool isUIMode;
    /// <summary>
    /// Applied to every renderer for cars outside the four names that GenerateMeshByName tests.
    /// </summary>
    public Material car_mat;
    /// <summary>
    /// Body materials for those four names; ChangeAchillesMat maps each name to one of these and
    /// uses mat_achilles_wheel for all other parts.
    /// </summary>
    public Material mat_achilles_1;
    public Material mat_achilles_2;
    public Material mat_achilles_3;
    public Material mat_achilles_4;
    public Material mat_achilles_wheel;

    /// <summary>
    /// Empty after Start, so the first GenerateMesh call always builds a model.
    /// </summary>
    public string currentCarName;

    public GameObject currentMesh;
    /// <summary>
    /// The new model's child named "PSGR", hidden on spawn, or null when the model has no such
    /// child.
    /// </summary>
    public GameObject passengerMesh;

    /// <summary>
    /// Only one spawn tween runs at a time; the previous one is killed before a new one starts.
    /// </summary>
    Sequence SpawningSequence;

    /// <summary>
    /// Local spawn offset, set to (0,0,-1) in Start; each new model starts here and tweens to its
    /// post.
    /// </summary>
    Vector3 Car_ShopPost;
    GameObject newMeshPrefab;
    DH_CarData car_data;

    float animTime = .4f;

    /// <summary>
    /// Subscribed only while enabled, so a disabled generator ignores car and passenger events.
    /// </summary>
    void OnEnable()
    {
        CT_Event.OnGenerateCarE += GenerateMesh;
        CT_Event.OnPassengerMeshE += CT_Event_OnPassengerMeshE;
    }
    
    void OnDisable()
    {
        CT_Event.OnGenerateCarE -= GenerateMesh;
        CT_Event.OnPassengerMeshE -= CT_Event_OnPassengerMeshE;
    }
    
    /// <summary>
    /// Does nothing when the current model has no passenger child.
    /// </summary>
    private void CT_Event_OnPassengerMeshE(bool value)
    {
        if (passengerMesh)
        {
            passengerMesh.SetActive(value);
        }
    }
    
	void Start () 
	{
        animTime = .4f;
        Car_ShopPost = new Vector3(0,0,-1);
        currentCarName = string.Empty;
	}

    private void GenerateMesh(DH_CarData car_setting)
    {
        // Requesting the car already built returns early, which keeps the existing model and its
        // running tweens.
        if (car_setting.Car_Name == currentCarName)
            return;

        car_data = car_setting;

        // The loaded prefab is kept in newMeshPrefab for GenerateMeshByName to instantiate.
        newMeshPrefab = Resources.Load("Player Car/" + car_data.Car_Name) as GameObject;

        GenerateMeshByName(car_data.Car_Name);
    }


    public void GenerateDebugMesh()
    {
        // Falls back to a fixed car name when none has been built yet, so the debug path always
        // has a name to load.
        if (currentCarName == string.Empty)
        {
            currentCarName = "ANGKOT_OREN";
        }

        newMeshPrefab = Resources.Load("Player Car/" + currentCarName) as GameObject;
        GenerateMeshByName(currentCarName);
        
    }

    private void GenerateMeshByName(string name)
    {
        // DestroyImmediate removes the old model at once, so the material step's
        // GetComponentsInChildren sees only the new model's renderers.
        if (currentMesh)
            DestroyImmediate(currentMesh);

        //clear and generate mesh
        currentMesh = Instantiate(newMeshPrefab, transform.position, Quaternion.identity);

        //clean up mesh object
        currentMesh.transform.SetParent(this.transform);
        // Local transform is reset after parenting so the model sits at the spawn offset whatever
        // this object's scale or rotation.
        currentMesh.transform.localPosition = Car_ShopPost;
        currentMesh.transform.localScale = Vector3.one;
        currentMesh.transform.localRotation = Quaternion.identity;

        try
        {
            // When "PSGR" is absent, the lookup yields no transform, reading gameObject throws,
            // and the catch clears passengerMesh.
            passengerMesh = currentMesh.transform.FindChild("PSGR").gameObject;
            passengerMesh.SetActive(false);
        }
        catch (System.Exception)
        {
            passengerMesh = null;
        }


        // The four listed names get per-part materials; every other car gets car_mat on all
        // renderers.
        if (name != "RX7" && name != "NISSAN_SILVIA" && name != "INFINITI_G37X" && name != "CEFRIO")
            ChangeAllChildMats();
        else
            ChangeAchillesMat(name);
        


        if (isUIMode)
            MoveCarToPost_UI();
        else
            MoveCarToPost_GAME();

        // Stored only after the model is fully set up, and this name is what GenerateMesh compares
        // against.
        currentCarName = name;
    }

    /// <summary>
    /// Moves from the spawn offset to car_data.Get_UI_POST over animTime (0.4 s) with an OutBack
    /// overshoot.
    /// </summary>
    private void MoveCarToPost_UI()
    {
        if (SpawningSequence != null && SpawningSequence.IsActive())
        {
            SpawningSequence.Kill();
        }

        SpawningSequence = DOTween.Sequence();

        SpawningSequence.Insert(0, currentMesh.transform.DOLocalMove(car_data.Get_UI_POST, animTime, false).SetEase(Ease.OutBack));
    }

    private void MoveCarToPost_GAME()
    {
        if (SpawningSequence != null && SpawningSequence.IsActive())
        {
            SpawningSequence.Kill();
        }

        SpawningSequence = DOTween.Sequence();

        // In game mode the target is this object's local origin.
        SpawningSequence.Insert(0, currentMesh.transform.DOLocalMove(Vector3.zero, animTime, false).SetEase(Ease.OutBack));
    }





    /// <summary>
    /// Searches this object's whole hierarchy. Any renderer whose name contains "wheel"
    /// (case-sensitive) also starts an endless spin of 360 degrees about X every 0.3 s, with
    /// Incremental loops adding each turn.
    /// </summary>
    private void ChangeAllChildMats()
    {
        MeshRenderer[] meshRender = this.GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < meshRender.Length; ++i)
        {
            meshRender[i].material = car_mat;

            if (meshRender[i].gameObject.name.Contains("wheel"))
            {
                meshRender[i].transform.DOLocalRotate(new Vector3(360, 0, 0), 0.3f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
            }
        }
    }

    /// <summary>
    /// Starts from mat_achilles_1, and each matching name overrides it. Renderers named exactly
    /// "body" get that material, and every other renderer gets the wheel material and the endless X
    /// spin.
    /// </summary>
    private void ChangeAchillesMat(string name)
    {
        Material newMat = mat_achilles_1;

        if (name == "RX7")
            newMat = mat_achilles_1;

        if (name == "NISSAN_SILVIA")
            newMat = mat_achilles_2;

        if (name == "INFINITI_G37X")
            newMat = mat_achilles_3;

        if (name == "CEFRIO")
            newMat = mat_achilles_4;


        MeshRenderer[] meshRender = this.GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < meshRender.Length; ++i)
        {
            if(meshRender[i].gameObject.name == "body")
            {
                meshRender[i].material = newMat;
            }
            else
            {
                meshRender[i].material = mat_achilles_wheel;
                meshRender[i].transform.DOLocalRotate(new Vector3(360, 0, 0), 0.3f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
            }
        }
    }
}
