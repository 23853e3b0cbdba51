/*
 * Hands the track piece this script sits on to TrackCollectionLeft for recycling when a collider
 * tagged Carleft enters its trigger.
 */
using UnityEngine;

public class ManageTracksLeft : MonoBehaviour
{

    private TrackCollectionLeft trackCollectionScript;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns null when no active object has this name, so GameControllerLeft
        // must exist when Start runs.
        trackCollectionScript = GameObject.Find("GameControllerLeft").GetComponent<TrackCollectionLeft>(); 
         
    }

     void OnTriggerEnter(Collider otherCollider) {        
        if (otherCollider.tag == "Carleft") {            
            trackCollectionScript.RecycleTrack(gameObject); 
            
        }        
    }
}
