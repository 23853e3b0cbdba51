/*
 * Sets the Rigidbody's velocity to -15 on the y axis, with x and z at zero, on every physics step.
 */
using UnityEngine;

public class MoveTrackByVelocity: MonoBehaviour
{
    Vector2 position;
    float speed = -15f;



     void Awake() {
        position = Vector2.zero;
        position.y = speed; 
     }
     void FixedUpdate() {
        GetComponent<Rigidbody>().velocity = position;
    }         
}
