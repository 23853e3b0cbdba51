/*
 * Keeps a static reference to whichever instance last ran Awake, plus the GameObject list that
 * Awake creates empty; Instance and the list are null until Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManagerLeft : MonoBehaviour
{
    private static GameManagerLeft instance;
    private List<GameObject> allocatedTrackListLeft; 


    public static GameManagerLeft Instance
    {
        get
        {
            return instance;
        }
    }
 
    public List<GameObject> AllocatedTrackListLeft
    {
        get
        {
            return allocatedTrackListLeft;
        }
    }

    void Awake()
    {
        instance = this;
        allocatedTrackListLeft = new List<GameObject>();

    }
}
