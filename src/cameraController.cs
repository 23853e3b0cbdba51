/*
 * Controls the gameplay camera. It pans over X/Z and zooms by field of view, using touch on touch
 * devices other than WebGL and the mouse everywhere else. A click or tap on a light or its pole
 * toggles that light's Gorri. When kotxeController sets carCrashed and crashedCarGameObject, all
 * input is ignored and the camera glides toward the crashed car.
 */
using UnityEngine;

public class cameraController : MonoBehaviour
{
    /// <summary>
    /// PanSpeed scales a viewport-fraction drag into world units. The two zoom speeds scale pinch
    /// pixels or scroll-wheel units into degrees of field of view.
    /// </summary>
    static readonly float PanSpeed = 25f;
    static readonly float ZoomSpeedTouch = 0.1f;
    static readonly float ZoomSpeedMouse = 10f;

    /// <summary>
    /// Each bounds array holds the minimum at index 0 and the maximum at index 1, fed straight to
    /// Mathf.Clamp.
    /// </summary>
    static readonly float[] BoundsX = new float[] { -20f, 10f };
    static readonly float[] BoundsZ = new float[] { -18f, 18f };
    static readonly float[] ZoomBounds = new float[] { 40f, 80f };

    private Camera cam;

    private Vector3 lastPanPosition;
    /// <summary>
    /// Only the finger that started a one-finger pan can move the camera.
    /// </summary>
    private int panFingerId;

    private bool wasZoomingLastFrame;
    /// <summary>
    /// Finger positions from the previous pinch frame, used to measure how much the pinch changed.
    /// </summary>
    private Vector2[] lastZoomPositions;

    private Vector3 offset;

    public GameObject crashedCarGameObject;

    public bool carCrashed;

    private AudioSource audioClick;

    void Awake()
    {
        cam = GetComponent<Camera>();
        // Needs a scene object named "audioClick" with an AudioSource, or Awake fails.
        audioClick = GameObject.Find("audioClick").GetComponent<AudioSource>();
    }

    void Update()
    {
        if (carCrashed)
        {
            // Using the unscaled frame time as the lerp factor moves a fraction of the remaining gap
            // each frame, even while a crash has stopped time, so the camera eases in and slows as
            // it nears the car. Y is kept, so the height never changes while following.
            transform.position = Vector3.Lerp(transform.position, new Vector3(crashedCarGameObject.transform.position.x, transform.position.y, crashedCarGameObject.transform.position.z), Time.unscaledDeltaTime);
        }
        else
        {

            // WebGL always uses the mouse path, even when touch is reported.
            if (Input.touchSupported && Application.platform != RuntimePlatform.WebGLPlayer)
            {
                HandleTouch();
            }
            else
            {
                HandleMouse();
            }

            // With timeScale at 0, as after a crash, lights can no longer be toggled, though
            // panning and zooming still run.
            if (Time.timeScale != 0)
            {
                // The Windows editor uses the mouse path even on a touch-capable machine.
                if (Application.platform == RuntimePlatform.WindowsEditor || !Input.touchSupported)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        RaycastHit hit;

                        if (Physics.Raycast(ray, out hit))
                        {
                            // The "argia" tag marks the light itself. The "semaforo" tag marks the
                            // pole, whose third child (index 2) carries the semaforoController.
                            if (hit.collider.CompareTag("argia"))
                            {
                                audioClick.Play();
                                hit.collider.gameObject.transform.GetComponent<semaforoController>().Gorri = !hit.collider.transform.GetComponent<semaforoController>().Gorri;
                            }
                            else if (hit.collider.CompareTag("semaforo"))
                            {
                                audioClick.Play();
                                hit.collider.gameObject.transform.GetChild(2).GetComponent<semaforoController>().Gorri = !hit.collider.gameObject.transform.GetChild(2).GetComponent<semaforoController>().Gorri;
                            }
                        }
                    }
                }
                else
                {
                    if (Input.touchCount > 0)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Began)
                        {
                            // The ray is cast from Input.mousePosition, not from the touch's own
                            // position.
                            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                            RaycastHit hit;

                            if (Physics.Raycast(ray, out hit))
                            {
                                if (hit.collider.CompareTag("argia"))
                                {
                                    audioClick.Play();
                                    hit.collider.gameObject.transform.GetComponent<semaforoController>().Gorri = !hit.collider.transform.GetComponent<semaforoController>().Gorri;
                                }
                                else if (hit.collider.CompareTag("semaforo"))
                                {
                                    audioClick.Play();
                                    hit.collider.gameObject.transform.GetChild(2).GetComponent<semaforoController>().Gorri = !hit.collider.gameObject.transform.GetChild(2).GetComponent<semaforoController>().Gorri;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    private void HandleTouch()
    {
        // One finger pans, two fingers pinch-zoom, and any other count ends a pinch.
        switch (Input.touchCount)
        {
            case 1: // Panning
                wasZoomingLastFrame = false;

                Touch touch = Input.GetTouch(0);
                // Began only sets the anchor. Later Moved events pan by the distance from it.
                if (touch.phase == TouchPhase.Began)
                {
                    lastPanPosition = touch.position;
                    panFingerId = touch.fingerId;
                }
                else if (touch.fingerId == panFingerId && touch.phase == TouchPhase.Moved)
                {
                    PanCamera(touch.position);
                }
                break;

            case 2: // Zooming
                Vector2[] newPositions = new Vector2[] { Input.GetTouch(0).position, Input.GetTouch(1).position };
                // The first two-finger frame only records positions, so the zoom does not jump.
                if (!wasZoomingLastFrame)
                {
                    lastZoomPositions = newPositions;
                    wasZoomingLastFrame = true;
                }
                else {
                    float newDistance = Vector2.Distance(newPositions[0], newPositions[1]);
                    float oldDistance = Vector2.Distance(lastZoomPositions[0], lastZoomPositions[1]);
                    // Example: the finger gap grows from 200 to 220 pixels, giving an offset of
                    // 20. Multiplied by 0.1, the field of view shrinks by 2 degrees and the view
                    // zooms in.
                    float offset = newDistance - oldDistance;

                    ZoomCamera(offset, ZoomSpeedTouch);

                    lastZoomPositions = newPositions;
                }
                break;

            default:
                // Resetting the flag makes the next pinch start with a fresh baseline.
                wasZoomingLastFrame = false;
                break;
        }
    }

    private void HandleMouse()
    {
        if (Input.GetMouseButtonDown(0))
        {
            lastPanPosition = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))
        {
            PanCamera(Input.mousePosition);
        }

        // Example: a scroll of 0.1 multiplied by 10 narrows the field of view by 1 degree.
        float offset = Input.GetAxis("Mouse ScrollWheel");
        ZoomCamera(offset, ZoomSpeedMouse);
    }

    private void PanCamera(Vector3 newPanPosition)
    {
        // The screen delta is turned into a screen fraction. Example: dragging 96 pixels right on
        // a 1920-pixel-wide screen gives -0.05, times -25, so x grows by 1.25.
        Vector3 offset = cam.ScreenToViewportPoint(lastPanPosition - newPanPosition);
        Vector3 move = new Vector3(offset.x * -PanSpeed, 0, offset.y * -PanSpeed);

        // World space keeps the move on the ground plane whatever the camera's tilt.
        transform.Translate(move, Space.World);

        Vector3 pos = transform.position;
        // Clamps after moving, so the camera stops at the edges rather than refusing the drag.
        pos.x = Mathf.Clamp(transform.position.x, BoundsX[0], BoundsX[1]);
        pos.z = Mathf.Clamp(transform.position.z, BoundsZ[0], BoundsZ[1]);
        transform.position = pos;

        // Moving the anchor makes each call apply only the movement since the last one.
        lastPanPosition = newPanPosition;
    }

    private void ZoomCamera(float offset, float speed)
    {
        if (offset == 0)
        {
            return;
        }

        // A positive offset narrows the field of view, which zooms in. The result stays between 40
        // and 80.
        cam.fieldOfView = Mathf.Clamp(cam.fieldOfView - (offset * speed), ZoomBounds[0], ZoomBounds[1]);
    }
}
