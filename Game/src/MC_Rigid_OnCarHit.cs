/*
 * Knocks this object away when the player-tagged car hits it, then ignores player hits for two
 * seconds. The push points from the car toward this object, and its upward part depends on whether
 * NOS is on. With NOS the collider is also switched off briefly and the object is deactivated
 * after five seconds. OnEnable restores the collider and the hit flag for reuse.
 */
using UnityEngine;
using DG.Tweening;

public class MC_Rigid_OnCarHit : MonoBehaviour 
{
	private Rigidbody mRigid;
    private Collider mCollider;
    bool isCanForcedMove;

	void Start () 
	{
		mRigid = GetComponent<Rigidbody>();
        mCollider = GetComponent<BoxCollider>();
	}
    void OnEnable()
    {
        isCanForcedMove = true;
        if (mCollider)
        {
            mCollider.enabled = true;
        }
    }

	void OnCollisionEnter (Collision collision) 
	{
        if(!isCanForcedMove) return;
        
        if (collision.gameObject.CompareTag(GameParam.TAG_PLAYER))
        {
            WaitCanForced();
            CT_Event.SpawnParticle(collision.contacts[0].point, GAME_PARTICLES_TYPE.ON_HIT_OBJECTS);
            // The direction is not normalized, so the horizontal push grows with the distance
            // between the two centres.
            Vector3 forceDir = transform.position - collision.transform.position;
            if (CT_Controller.Instance.IS_NOS)
            {
                forceDir.y = 2;
                OnByeBye();
            }
            else
            {
                // A hit force of 10 with a maximum of 20 gives y = 0.5, so the upward part of the
                // impulse is 5.
                forceDir.y = CT_Controller.Instance.TRAFFIC_HIT_FORCE / GameParam.MAX_HIT_FORCE;
            }
            mRigid.AddForce(forceDir * CT_Controller.Instance.TRAFFIC_HIT_FORCE, ForceMode.Impulse);
            mRigid.AddTorque(forceDir * CT_Controller.Instance.TRAFFIC_HIT_TORQUE, ForceMode.Impulse);    
        }
	}
    void WaitCanForced()
    {
        isCanForcedMove = false;
        Sequence s = DOTween.Sequence();
        s.InsertCallback(2, () =>
        {
            isCanForcedMove = true;
        });
    }
    void OnByeBye()
    {
        mCollider.enabled = false;
        Sequence s = DOTween.Sequence();
        s.InsertCallback(0.5f, () =>
        {
            mCollider.enabled = true;
        });
        s.InsertCallback(5, () =>
        {
            gameObject.SetActive(false);
        });
    }
}
