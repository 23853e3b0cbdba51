using UnityEngine;

/// <summary>
/// Moves its object up by the shared static scrollSpeed each frame, scaled by deltaTime, so
/// timeScale 0 freezes it.
/// </summary>
public class parallaxScroller : MonoBehaviour
{
    public static float scrollSpeed = 0f;
    public float tileSizeZ;

    private Vector3 startPosition;
    public static bool startParallax;
    float timer;

    // Start is called before the first frame update
    void Start()
    {
        // The camera is placed at (0, 0, -10) before its start position is recorded.
        cameraToStartPosition();
        startPosition = transform.position;
    }

    // Update is called once per frame
    private void Update()
    {
        Vector3 move = new Vector3(0,scrollSpeed * Vector3.up.y, 0);

        move *= Time.deltaTime;
        transform.Translate(move);

    }

    public void cameraToStartPosition() {
        transform.position = new Vector3(0, 0 , -10);
    }
}
