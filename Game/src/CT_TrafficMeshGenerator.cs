/*
 * Swaps a car's visible model by Car_ID. It loads the matching prefab from Resources, replaces the
 * current copy under meshParent, and gives every MeshRenderer under this object car_mat. Next and
 * Prev wrap around 0 to 31, while random picks cover 0 to 29.
 */
using UnityEngine;

public class CT_TrafficMeshGenerator : MonoBehaviour {
	public Material car_mat;
	GameObject newMeshPrefab;
	public GameObject currentMesh;
	public Transform meshParent;
	public int Car_ID;

	string currentCarName;


	public void CreateRandomMesh()
	{
		Car_ID = Random.Range (0,30);
		GenerateMesh ();
	}

	public void GenerateMesh()
	{
		// D3 pads to three digits, e.g. ID 7 gives "TrafficVehicle_007".
		currentCarName = "TrafficVehicle_" + Car_ID.ToString ("D3");
		newMeshPrefab = Resources.Load ("Traffic Car/" + currentCarName) as GameObject;
		GenerateMeshByName (currentCarName);
	}

	public void GenerateNext()
	{
		Car_ID ++;
		// Stepping past 31 wraps to 0, and GeneratePrev wraps 0 back to 31.
		if (Car_ID >= 32) {
			Car_ID = 0;
		}
		GenerateMesh ();
	}

	public void GeneratePrev()
	{
		Car_ID --;
		if (Car_ID < 0) {
			Car_ID = 31;
		}
		GenerateMesh ();
	}

	void GenerateMeshByName(string name)
	{

		if (currentMesh) {
			// Immediate destruction removes the old model before GetComponentsInChildren runs, so
			// its renderers aren't recoloured.
			DestroyImmediate (currentMesh);
		}

		currentMesh = Instantiate (newMeshPrefab, transform.position, Quaternion.identity);
		currentMesh.transform.SetParent (meshParent);
		currentMesh.transform.localPosition = Vector3.zero;
		currentMesh.transform.localScale = Vector3.one;
		currentMesh.transform.localRotation = Quaternion.identity;
		currentCarName = name;

		var childers = GetComponentsInChildren<MeshRenderer> ();
		for (int i = 0; i < childers.Length; i++) {
			childers [i].material = car_mat;
		}
	}
}
