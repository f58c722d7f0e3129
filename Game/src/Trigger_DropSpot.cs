/*
 * Marks a pick-up or drop-off point for the taxi mission. SetParticle chooses the mode and its
 * visuals. When the player enters while the game is running, the trigger spawns a particle, asks
 * CT_Controller for the next mission and plays the money sound. A drop-off also shows the
 * passenger_drop model here and hides it five seconds later through a DOTween sequence.
 */
using DG.Tweening;
using UnityEngine;

public class Trigger_DropSpot : MonoBehaviour {
	public MISSION_TYPE currentMission;

	public Transform passenger_drop;

	public GameObject particle_pick_point;
	public GameObject particle_drop_point;

	public GameObject mesh_passanger;

	void OnEnable () {
		CT_Event.OnGameStartedE += OnGameStarted;
		CT_Event.OnResetGameE += OnGameStarted;
	}

	void OnDisable () {
		CT_Event.OnGameStartedE -= OnGameStarted;
		CT_Event.OnResetGameE -= OnGameStarted;
	}

	/// <summary>
	/// Runs on both start and reset, so a passenger left over from an earlier drop-off is hidden.
	/// </summary>
	void OnGameStarted ()
	{
		passenger_drop.gameObject.SetActive (false);
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag (GameParam.TAG_PLAYER) && CT_Controller.Instance.isGameStarted) {
			if (currentMission == MISSION_TYPE.DROP_OFF) {
				CT_Event.SpawnParticle (this.transform.position, GAME_PARTICLES_TYPE.DROP_PASSENGER);
				passenger_drop.gameObject.SetActive (true);
				passenger_drop.position = this.transform.position;
				WaitAndDisableLastPassenger ();
			} else {
				CT_Event.SpawnParticle (this.transform.position, GAME_PARTICLES_TYPE.GET_PASSENGER);
			}

			CT_Controller.Instance.GenerateGameMission ();
			CT_Event.PlayGameAudio (GameAudioTypes.SFX_GET_MONEY);
		}
	}

	Sequence WaitSeq;
	void WaitAndDisableLastPassenger ()
	{
		// Any pending sequence is killed first, so a quick second drop-off gets a full five
		// seconds instead of being hidden early by the older callback.
		if (WaitSeq != null) {
			if (WaitSeq.IsActive ()) {
				WaitSeq.Kill ();	
			}
		}
		WaitSeq = DOTween.Sequence ();
		WaitSeq.InsertCallback (5f, () => {
			passenger_drop.gameObject.SetActive (false);
		});
	}

	public void SetParticle (MISSION_TYPE type) {
		currentMission = type;
		switch (type) {
		case MISSION_TYPE.PICK_UP:
			particle_pick_point.SetActive (true);
			particle_drop_point.SetActive (false);
			mesh_passanger.SetActive (true);
			break;
		case MISSION_TYPE.DROP_OFF:
			particle_pick_point.SetActive (false);
			particle_drop_point.SetActive (true);
			mesh_passanger.SetActive (false);
			break;
		default:
			break;
		}
	}
}
