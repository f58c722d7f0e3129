/*
 * Raises the Achilles bridge event once per arming. Enabling the object or an OnSetAchillesBridgeE
 * event decides whether a player hit counts and shows or hides the particle to match.
 */
using UnityEngine;

public class Trigger_Achilles : MonoBehaviour
{
	private bool isCanHit;

	public GameObject ParticleObject;
	void OnEnable ()
	{
		isCanHit = true;
		// When there is no CT_Controller instance, the particle is shown by default.
		if (CT_Controller.Instance) {
			ParticleObject.SetActive (CT_Controller.Instance.isCanBoostOnAchilles);
		} else {
			ParticleObject.SetActive (true);	
		}

		CT_Event.OnSetAchillesBridgeE += CT_Event_OnSetAchillesBridgeE;

	}

	void OnDisable ()
	{
		CT_Event.OnSetAchillesBridgeE -= CT_Event_OnSetAchillesBridgeE;
	}

	void CT_Event_OnSetAchillesBridgeE (bool value)
	{
		isCanHit = value;
		ParticleObject.SetActive (value);
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag (GameParam.TAG_PLAYER) && isCanHit) {
			isCanHit = false;
			CT_Event.OnAchillesBridge ();
		}

	}
}
