/*
 * Sizes and places five box colliders from a car's dimensions each time a car is generated.
 * LoadCollider copies the data's X, Y and Z into BodySize, then ResizeAllCollider sets the body
 * box and widens both bumpers to the body's width. It derives one wing box from the body, puts the
 * bumpers against the front and back faces, and puts the wings against the sides.
 */
using UnityEngine;

public class CarMotoric_ColliderResizer : MonoBehaviour {
    public Vector3 BodySize;

    Vector3 WingSize;

    public BoxCollider col_body;
    public BoxCollider col_bemper_front;
    public BoxCollider col_bemper_back;
    public BoxCollider col_left_wing;
    public BoxCollider col_right_wing;


    void OnEnable() {
        CT_Event.OnGenerateCarE += LoadCollider;
    }

    void OnDisable() {
        CT_Event.OnGenerateCarE -= LoadCollider;
    }

    void LoadCollider(DH_CarData car_setting) {
        BodySize = new Vector3(car_setting.Size_X, car_setting.Size_Y, car_setting.Size_Z);

        ResizeAllCollider();
    }

    public void ResizeAllCollider() {
        // The center is raised by half the height so the box rests on the local origin instead of
        // straddling it.
        col_body.center = new Vector3(0, BodySize.y*0.5f, 0);
        col_body.size = BodySize;

        Vector3 bemper_size = col_bemper_front.size;
        bemper_size.x = BodySize.x;
        col_bemper_front.size = bemper_size;
        col_bemper_back.size = bemper_size;
        WingSize = new Vector3(BodySize.x * 0.75f, 0.2f, BodySize.z * 0.8f);
        col_left_wing.size = WingSize;
        col_right_wing.size = WingSize;

        // Half the body length plus half the bumper depth puts the bumper flush with the body
        // face, and 0.05 pulls it back into overlap. For a body z of 4 and a bumper z of 0.5: 2 +
        // 0.25 - 0.05 = 2.2.
        float bemper_z = (BodySize.z * 0.5f) + (col_bemper_front.size.z * 0.5f) - 0.05f;
        col_bemper_front.transform.localPosition = new Vector3(0, 0.15f, bemper_z);
        col_bemper_back.transform.localPosition = new Vector3(0, 0.15f, -bemper_z);

        // The 0.01 leaves a small gap. For a body x of 2, the wing x is 1.5, so 1 + 0.75 + 0.01 =
        // 1.76.
        float wing_x = (BodySize.x * 0.5f) + (WingSize.x * 0.5f) + 0.01f;
        float wing_y = (WingSize.y*0.5f) + 0.05f;
        col_left_wing.transform.localPosition = new Vector3(-wing_x, wing_y, 0);
        col_right_wing.transform.localPosition = new Vector3(wing_x, wing_y, 0);
    }
}
