/*
 * Links a placed building's saved data to its scene transform and shows its mesh only while a map
 * scanner overlaps it. GetData, SetData and MoveBy keep the position and rotation in mData matched
 * to the transform. Trigger enter and exit take a mesh for building_id from MC_Object_Pool_Manager
 * and give it back.
 */
using UnityEngine;

public class MC_BuildingData_Holder : MonoBehaviour
{
	public DH_BuildingData mData;

	private GameObject currentMesh;

	public DH_BuildingData GetData ()
	{
		mData.building_post = this.transform.position;
		mData.building_rot = this.transform.rotation;
		return mData;
	}

	public void SetData (DH_BuildingData data)
	{
		mData = data;
		this.transform.position = mData.building_post;
		this.transform.rotation = mData.building_rot;
	}

	void OnTriggerEnter (Collider other)
	{
		// The null check stops a second mesh being fetched if a scanner enters again while one is
		// already shown.
		if (currentMesh == null && other.CompareTag (GameParam.TAG_MAP_SCANNER)) {
			SpawnMesh ();
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (currentMesh != null && other.CompareTag (GameParam.TAG_MAP_SCANNER)) {
			PoolMesh ();
		}
	}

	public void SpawnMesh ()
	{
		currentMesh = MC_Object_Pool_Manager.Instance.GetBuildingMesh (this.transform, mData.building_id);
		currentMesh.transform.SetParent (this.transform);
		currentMesh.transform.localPosition = Vector3.zero;
		currentMesh.transform.localRotation = Quaternion.identity;
	}

	public void PoolMesh ()
	{
		if (currentMesh != null) {
			// The mesh is hidden before it goes back to the pool, and the reference is cleared so
			// a later enter can fetch a new one.
			currentMesh.gameObject.SetActive (false);
			MC_Object_Pool_Manager.Instance.ReturnPoolObject (currentMesh.transform, mData.building_id);
			currentMesh = null;
		}
	}

	public void DeleteMesh ()
	{
		
	}

	/// <summary>
	/// mData is updated here so that a later GetData sees the moved position.
	/// </summary>
	public void MoveBy (Vector3 moveOffset)
	{
		this.transform.position += moveOffset;
		mData.building_post = transform.position;
	}
}
