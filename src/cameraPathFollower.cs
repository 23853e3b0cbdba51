/*
 * Moves the start camera around a closed loop through the children of pathParent, with speed that
 * builds up frame by frame. Once it passes the first waypoint it also turns toward lookAtTarget.
 * resetCameraPosition restores the start pose and restarts both speeds from zero.
 */
using UnityEngine;

/*
 * Kamera lerrak jarraitzeko erabiliko dugu
 */
public class cameraPathFollower : MonoBehaviour
{
    public float currentSpeed;
    public float cameraRotationSpeed;

    public float totalSpeed = 3;
    private bool cameraHasieratu = true;
    //Lerro:
    public Transform pathParent;
    private Transform targetPoint;
    private int index;
    public Transform lookAtTarget;
    public Transform startTransform;

    private void OnDrawGizmos()
    {
        for (int i = 0; i < pathParent.childCount; i++)
        {
            Vector3 start = pathParent.GetChild(i).position;
            // The modulo joins the last child back to the first, drawing a closed loop.
            Vector3 end = pathParent.GetChild((i + 1) % pathParent.childCount).position;

            Gizmos.color = new Color(1, 0, 0);
            Gizmos.DrawLine(start, end);
        }
    }
    void Start()
    {
        index = 0;
        targetPoint = pathParent.GetChild(index);
    }

    void Update()
    {
        if (currentSpeed < totalSpeed) {
            // The step is per frame, not per second. At 60 frames per second, speed goes from 0 to
            // 3 in about 10 seconds.
            currentSpeed = currentSpeed + 0.005f;
        }

        // Turning waits until the first waypoint is reached. The cleared cameraHasieratu flag
        // keeps turning on after index wraps back to 0.
        if (index > 0 || !cameraHasieratu)
        {
            cameraHasieratu = false;
            if (cameraRotationSpeed < totalSpeed)
            {
                cameraRotationSpeed = cameraRotationSpeed + 0.005f;
            }

            Vector3 direction = lookAtTarget.position - transform.position;

            // Time.time keeps growing, so the allowed turn per frame grows with play time.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(direction), Time.time * (cameraRotationSpeed / 100));
        }

        transform.position = Vector3.MoveTowards(transform.position, targetPoint.position, currentSpeed * Time.deltaTime);

        if (Vector3.Distance(transform.position, targetPoint.position) < 0.1f)
        {
            index++;
            // Wraps past the last child back to the first, so the camera loops forever.
            index %= pathParent.childCount;

            targetPoint = pathParent.GetChild(index);
        }
    }

    public void resetCameraPosition()
    {
        transform.position = startTransform.position;

        transform.rotation = startTransform.rotation;
        index = 0;
        currentSpeed = 0;
        cameraRotationSpeed = 0;
        // Turning stays off again until the first waypoint is passed.
        cameraHasieratu = true;
        targetPoint = pathParent.GetChild(index);
    }
}
