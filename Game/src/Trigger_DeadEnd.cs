/*
 * Sends the player back through the motor's ResetPost and returns traffic cars to their pool when
 * either one enters this trigger.
 */
using UnityEngine;

public class Trigger_DeadEnd : MonoBehaviour
{
	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag (GameParam.TAG_PLAYER)) {
			// reset car to start related to route
			CT_Controller.Instance.mMotor.ResetPost ();
			CT_Controller.Instance.mMotor.isCanResetPost = true;
		} else if (other.CompareTag (GameParam.TAG_TRAFFIC)) {
			other.GetComponent<CT_TrafficCarMotor> ().Repool ();
		}
	}
}
