/*
 * Resets the first child's pose and its Rigidbody's velocity whenever this object is re-enabled,
 * such as when a pooled copy is reused.
 */
using UnityEngine;

public class MC_Object_Rigid : MonoBehaviour 
{
	private Transform childTransform;
    private Rigidbody mRigid;

	void Start () 
	{
        childTransform = transform.GetChild(0);
        mRigid = childTransform.GetComponent<Rigidbody>();
	}
	void OnEnable () 
	{
		// OnEnable runs before Start on first activation, so the reset is skipped until the child
		// is cached.
		if (childTransform)
		{
            mRigid.velocity = Vector3.zero;
            childTransform.localRotation = Quaternion.identity;
            childTransform.localPosition = Vector3.zero;
		}
	}
}
