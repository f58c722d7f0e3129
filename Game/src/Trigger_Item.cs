/*
 * Collectible that gives cash or gold when the player touches it and then hides itself. It also
 * hides when the map scanner's collider leaves it.
 */
using UnityEngine;

public class Trigger_Item : MonoBehaviour
{
    public CURRENCY ItemCurrency;
   
    void OnTriggerEnter (Collider other)
    {
        if (other.CompareTag (GameParam.TAG_PLAYER)) {
            // Any other currency value gives nothing, but the item is still hidden.
            switch (ItemCurrency) {
                case CURRENCY.SOFT_CURRENCY:
                    CT_Event.GetCash ();
                    CT_Event.PlayGameAudio (GameAudioTypes.SFX_GET_MONEY);
                    CT_Event.SpawnParticle (this.transform.position, GAME_PARTICLES_TYPE.GET_CASH);
                    break;
                case CURRENCY.HARD_CURRENCY:
                    CT_Event.GetGold ();
                    CT_Event.PlayGameAudio (GameAudioTypes.SFX_GET_GOLD);
                    CT_Event.SpawnParticle (this.transform.position, GAME_PARTICLES_TYPE.GET_GOLD);
                    break;
                default:
                    break;
            }

            // Unity does not call OnTriggerEnter on an inactive object, so deactivating it
            // prevents repeat pickups.
            this.gameObject.SetActive (false);
        }
    }

    void OnTriggerExit (Collider other)
    {
        if (other.CompareTag (GameParam.TAG_MAP_SCANNER)) {
            this.gameObject.SetActive (false);
        }
    }
}
