/*
 * Trigger volume that reports back to the motor given in InitScanner and ignores everything before
 * that. A player entering it stops the car, and leaving a map scanner volume repools it.
 */
using UnityEngine;
using DG.Tweening;

public class CT_TrafficCarScanner : MonoBehaviour {
	
	private CT_TrafficCarMotor parent;


	public void InitScanner(CT_TrafficCarMotor origin)
	{
		parent = origin;
	}

	void OnTriggerEnter(Collider other)
	{
		if (parent != null) {
			if (other.CompareTag (GameParam.TAG_PLAYER)) {
				parent.StopThisCar (0.45f);
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (parent != null) {
			if (other.CompareTag (GameParam.TAG_MAP_SCANNER)) {
				parent.Repool ();
			}
		}
	}
}
