/*
 * Breakable tree that reacts once per enable. The first player hit spawns leaves, plays the tree
 * collision sound, counts toward Go_Brown and hides the tree.
 */
using UnityEngine;

public class Trigger_Tree : MonoBehaviour {
	private bool isCanHit;
	void OnEnable () {
		// The tree is re-armed on every enable, so a reactivated tree can be hit again.
		isCanHit = true;
	}

	void OnTriggerEnter (Collider other) {
		if (other.CompareTag (GameParam.TAG_PLAYER) && isCanHit) {
			isCanHit = false;
			CT_Event.SpawnParticle (this.transform.position, GAME_PARTICLES_TYPE.LEAF);
			CT_Event.PlayGameAudio (GameAudioTypes.SFX_COLLIDE_TREE);

			CT_GameManager.Instance.AddAchievement (ACHIEVEMENT_LIST.Go_Brown, 1);
			this.gameObject.SetActive (false);
		}
	}
}
