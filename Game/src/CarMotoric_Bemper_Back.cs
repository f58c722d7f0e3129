/*
 * Passes the tag of every building- or traffic-tagged collider entering this trigger to the
 * callback set by SetUpBemper; nothing is tracked, so repeated entries are each reported.
 */
using UnityEngine;

public class CarMotoric_Bemper_Back : MonoBehaviour 
{

    System.Action<string> onHitEnter;

    public void SetUpBemper(System.Action<string> call_on_enter)
    {
        onHitEnter = call_on_enter;
    }

    bool IsHit(Collider other)
    {
        return other.CompareTag(GameParam.TAG_BUILDING) || other.CompareTag(GameParam.TAG_TRAFFIC);
    }

    void OnTriggerEnter(Collider other)
    {
        if (IsHit(other))
        {
            if (onHitEnter != null)
            {
                onHitEnter(other.gameObject.tag);
            }
        }
    }
}
