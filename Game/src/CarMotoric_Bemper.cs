/*
 * Keeps a list of the distinct building- or traffic-tagged objects inside this trigger and reports
 * changes through callbacks set by SetUpBemper. A newly entered object is added and its tag passed
 * to the enter callback. When any tracked object leaves, the whole list is emptied and the exit
 * callback runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarMotoric_Bemper : MonoBehaviour 
{
    /// <summary>
    /// Holds each object at most once; TotalCarCount reads its length.
    /// </summary>
    public List<GameObject> ObjectInFront;

    System.Action<string> onHitEnter;
    System.Action onHitStay;
    System.Action onHitExit;

    public int TotalCarCount
    {
        get
        {
            return ObjectInFront.Count;
        }
    }

    public void SetUpBemper(System.Action<string> call_on_enter,System.Action on_have_object, System.Action call_on_exit)
    {
        onHitEnter = call_on_enter;
        onHitStay = on_have_object;
        onHitExit = call_on_exit;
    }

    bool IsHit(Collider other)
    {
        return other.CompareTag(GameParam.TAG_BUILDING) || other.CompareTag(GameParam.TAG_TRAFFIC);
    }
    public void ClearBemper()
    {
        ObjectInFront = new List<GameObject>();
    }
    void OnTriggerEnter(Collider other)
    {
        if (IsHit(other))
        {
            if (!ObjectInFront.Contains(other.gameObject))
            {
                ObjectInFront.Add(other.gameObject);
                if (onHitEnter != null)
                {
                    onHitEnter(other.gameObject.tag);
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (IsHit(other))
        {
            if (ObjectInFront.Contains(other.gameObject))
            {
                // This empties the list even if other tracked objects are still inside, so
                // TotalCarCount reads zero after any tracked exit.
                ClearBemper();
                if (onHitExit != null)
                {
                    onHitExit();
                }
            }
        }
    }
}
