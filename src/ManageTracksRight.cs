/*
 * Hands the track piece this script sits on to TrackCollectionRight for recycling when a collider
 * tagged CarRight enters its trigger.
 */
using UnityEngine;

public class ManageTracksRight : MonoBehaviour
{

    private TrackCollectionRight trackCollectionScript;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns null when no active object has this name, so GameControllerRight
        // must exist when Start runs.
        trackCollectionScript = GameObject.Find("GameControllerRight").GetComponent<TrackCollectionRight>(); 
         
    }

    void OnTriggerEnter(Collider otherCollider) {        
        if (otherCollider.tag == "CarRight") {            
            trackCollectionScript.RecycleTrack(gameObject); 
            
        }        
    }
}
