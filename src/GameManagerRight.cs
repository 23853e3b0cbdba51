/*
 * Keeps a static reference to whichever instance last ran Awake, plus the GameObject list that
 * Awake creates empty; Instance and the list are null until Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManagerRight : MonoBehaviour
{
    private static GameManagerRight instance;
    private List<GameObject> allocatedTrackListRight; 


    public static GameManagerRight Instance
    {
        get
        {
            return instance;
        }
    }
 
    public List<GameObject> AllocatedTrackListRight
    {
        get
        {
            return allocatedTrackListRight;
        }
    }

    void Awake()
    {
        instance = this;
        allocatedTrackListRight = new List<GameObject>();
    }
}
