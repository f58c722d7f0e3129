/*
 * Reports each traffic-tagged collider leaving this trigger to the parent motor's near-miss check.
 */
using UnityEngine;

public class CarMotoric_NearMiss : MonoBehaviour {

    public CarMotoric_System parent_motor;

    void OnTriggerExit(Collider other) {
        if (other.CompareTag(GameParam.TAG_TRAFFIC)) {
            parent_motor.CheckSwag();
        }
    
    }
}
