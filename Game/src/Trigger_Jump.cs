/*
 * When the player enters, it spawns an action particle, raises the road NOS boost event and adds
 * one to the Vehicle_Robin achievement.
 */
using UnityEngine;

public class Trigger_Jump : MonoBehaviour
{
    public Transform targetPost;

    void OnTriggerEnter (Collider other)
    {
        if (other.CompareTag (GameParam.TAG_PLAYER)) {
			// jumping indication
			CT_Event.SpawnParticle (this.transform.position, GAME_PARTICLES_TYPE.ON_ACTION);

			CT_Event.OnRoad_NosBooster();

			CT_GameManager.Instance.AddAchievement (ACHIEVEMENT_LIST.Vehicle_Robin, 1);
        }
    }
}
