/*
 * Reports the tag of building- or traffic-tagged colliders entering this trigger to the
 * SetUpBemper callback. Separately, each frame it casts a ray from start_ray along this object's
 * forward axis. Every collider on rayLayerMask within rayRange is stored in HitObjects, and
 * isHaveObjectInFront is true while at least one is found.
 */
using UnityEngine;

public class CarMotoric_Bemper_Front : MonoBehaviour 
{

    System.Action<string> onHitEnter;
    public bool isHaveObjectInFront;

    public Transform start_ray;
    public float rayRange = 1.0f;
    public LayerMask rayLayerMask;
    public GameObject[] HitObjects;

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
    public void SetUpBemper(System.Action<string> call_on_enter)
    {
        onHitEnter = call_on_enter;
    }
    bool IsHit(Collider other)
    {
        return other.CompareTag(GameParam.TAG_BUILDING) || other.CompareTag(GameParam.TAG_TRAFFIC);
    }
    void Update()
    {
        Debug.DrawRay(start_ray.position, transform.forward * rayRange);
        // The ray is filtered by layer mask only, not by the tags IsHit checks, and the results
        // are rebuilt from scratch each frame.
        RaycastHit[] raycastHits = Physics.RaycastAll(start_ray.position, transform.forward,  rayRange, rayLayerMask);

        HitObjects = new GameObject[raycastHits.Length];
        for (int i = 0; i < raycastHits.Length; i++)
        {
            this.HitObjects[i] = raycastHits[i].collider.gameObject;
        }
        if (HitObjects.Length > 0)
        {
            isHaveObjectInFront = true;
        }
        else
        {
            isHaveObjectInFront = false;
        }
    }
}
