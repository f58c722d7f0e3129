/*
 * Moves the editor camera every frame. Tab switches between a 45-degree isometric view and a
 * straight-down view, and the scroll wheel changes orthographicSize. A middle-mouse drag pans
 * relative to where the drag began, and WASD slides the camera along diagonal ground directions.
 */
using UnityEngine;

public class MC_CameraMove : MonoBehaviour
{
    public Camera mCam;

    Vector3 startingCamPost;
    Vector3 newDelta;
    Vector3 startPost;
    Vector3 endPost;
    Vector3 deltaPost;

    float MouseScroll;

    public float moveSpeed = 2;
    public float perspectivePanning;
    public float isometricPanning;
    public float zoomMultiplier;
    public bool isSmoothPan;

    private bool isIsometric = true;

    /// <summary>
    /// These directions are diagonals on the XZ plane that match the isometric view's 45-degree
    /// yaw, so W moves along +X and +Z together.
    /// </summary>
    private Vector3 ORTOGRAPHIC_LEFT = new Vector3(-1, 0, 1);
    private Vector3 ORTOGRAPHIC_RIGHT = new Vector3(1, 0, -1);
    private Vector3 ORTOGRAPHIC_UP = new Vector3(1, 0, 1);
    private Vector3 ORTOGRAPHIC_DOWN = new Vector3(-1, 0, -1);

    void Update()
    {
        ModeCamera();
        ZoomCamera();
        PanCamera();

        PeterPanCamera();
    }

    void ModeCamera()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            isIsometric = !isIsometric;
            if (isIsometric)
            {
                mCam.transform.rotation = Quaternion.Euler(new Vector3(45, 45, 0));
            }
            else
            {
                mCam.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
            }
        }
    }

    void PanCamera()
    {
        if (Input.GetKeyDown(KeyCode.Mouse2))
        {
            startPost = Input.mousePosition;
            startingCamPost = mCam.transform.position;
        }

        if (Input.GetKey(KeyCode.Mouse2))
        {
            endPost = Input.mousePosition;
            deltaPost = endPost - startPost;
            // Screen deltas are inverted and mapped onto X and Z: dragging the mouse 100 pixels
            // right moves the camera 100 times perspectivePanning along -X from its position at
            // drag start.
            newDelta.x = -deltaPost.x;
            newDelta.z = -deltaPost.y;
            if (isSmoothPan)
            {
                // With smoothing, each frame covers only the Time.deltaTime fraction of the
                // remaining distance to that target.
                mCam.transform.position = Vector3.Lerp(mCam.transform.position, startingCamPost + newDelta * perspectivePanning, Time.deltaTime);
            }
            else
            {
                mCam.transform.position = startingCamPost + newDelta * perspectivePanning;
            }
        }
    }
    void PeterPanCamera()
    {
        if (Input.GetKey(KeyCode.A))
        {
            MovePeterPanCamera(ORTOGRAPHIC_LEFT);
        }
        if (Input.GetKey(KeyCode.D))
        {
            MovePeterPanCamera(ORTOGRAPHIC_RIGHT);
        }
        if (Input.GetKey(KeyCode.W))
        {
            MovePeterPanCamera(ORTOGRAPHIC_UP);
        }
        if (Input.GetKey(KeyCode.S))
        {
            MovePeterPanCamera(ORTOGRAPHIC_DOWN);
        }
    }
    void MovePeterPanCamera(Vector3 dir)
    {
        // Lerping from p toward p plus d by Time.deltaTime equals adding d times Time.deltaTime,
        // so the camera moves isometricPanning units per second along each axis of the direction.
        mCam.transform.position = Vector3.Lerp(mCam.transform.position, mCam.transform.position + dir * isometricPanning, Time.deltaTime);
    }

    void ZoomCamera()
    {
        MouseScroll = Input.GetAxis("Mouse ScrollWheel") * -zoomMultiplier;
        // Scrolling up gives a positive axis value, which shrinks orthographicSize and zooms in.
        mCam.orthographicSize += MouseScroll;
    }
}
