/*
 * Builds an endless road as two separate lanes, left and right, of prefab tiles. Start spawns each
 * lane's first tile from prefab 0 and then adds two more. Each later call to an add method stacks
 * a new tile on the lane's newest one, alternates its prefab between indices 1 and 2, and trims
 * the oldest tile so the list holds two segments.
 */
using System.Collections.Generic;
using UnityEngine;

public class roadParallax : MonoBehaviour 
{
    /// <summary>
    /// Mesh bounds of the first left tile's child 1/child 0. Its z size sets the spacing for both
    /// lanes, so every tile is placed as if it had that same length.
    /// </summary>
    private Bounds lastTileBounds;
    private int currentRightTileIndex;
    private int currentLeftTileIndex;
    public List<GameObject> allRightTracksList = new List<GameObject>();
    public List<GameObject> rightRoadSegments = new List<GameObject>();
    public List<GameObject> allLeftTracksList = new List<GameObject>();
    public List<GameObject> leftRoadSegments = new List<GameObject>();
    /// <summary>
    /// Becomes the index of the newest segment once incremented. It starts at -1 so the first add
    /// reads index 0, and deleteTile lowers it whenever it drops the front tile.
    /// </summary>
    private int previousRightTileIndex = -1;
    private int previousLeftTileIndex = -1;
    private Vector3 startPosition;
    /// <summary>
    /// Last prefab index picked for each lane; 0 means none yet, so the first pick may be 1 or 2.
    /// </summary>
    private int numLeft = 0;
    private int numRight = 0;

    // Start is called before the first frame update
    void Start()
    {
        startPosition = this.transform.position;
        leftRoadSegments.Add(Instantiate(allLeftTracksList[0], allLeftTracksList[0].transform.position, allLeftTracksList[0].transform.rotation));

        lastTileBounds = leftRoadSegments[0].transform.GetChild(1).GetChild(0).GetComponent<MeshFilter>().mesh.bounds;

        // hasieran bi bider instantziatu behar dira bataz besteko luzera guztiz azaltzeko
        addNewLeftRoadTile();
        // Each tile added here gets its BoxCollider switched to a trigger.
        leftRoadSegments[leftRoadSegments.Count - 1].GetComponent<BoxCollider>().isTrigger = true;
        addNewLeftRoadTile();
        leftRoadSegments[leftRoadSegments.Count - 1].GetComponent<BoxCollider>().isTrigger = true;
        
        // The first right tile uses the position and rotation of the first left prefab, not its
        // own.
        rightRoadSegments.Add(Instantiate(allRightTracksList[0], allLeftTracksList[0].transform.position, allLeftTracksList[0].transform.rotation));
        addNewRightRoadTile();
        rightRoadSegments[rightRoadSegments.Count - 1].GetComponent<BoxCollider>().isTrigger = true;
        addNewRightRoadTile();
        rightRoadSegments[rightRoadSegments.Count - 1].GetComponent<BoxCollider>().isTrigger = true;

    }
    // Update is called once per frame
    void Update()
    {
    }
    public void addNewRightRoadTile()
    {
        eguneratuKontagailuaRight();
        previousRightTileIndex += 1;

        randomTrack(false);
        // The new tile sits above the newest one by mesh length times that tile's y scale, keeps
        // its x and z, and copies the rotation of its child 1/child 0.
        rightRoadSegments.Add(Instantiate(allRightTracksList[numRight],
            new Vector3(rightRoadSegments[previousRightTileIndex].transform.position.x,
                        rightRoadSegments[previousRightTileIndex].transform.position.y + lastTileBounds.size.z * rightRoadSegments[previousRightTileIndex].transform.localScale.y,
                        rightRoadSegments[previousRightTileIndex].transform.position.z),
               rightRoadSegments[previousRightTileIndex].transform.GetChild(1).GetChild(0).rotation));

        deleteTile(false);
    }

    public void addNewLeftRoadTile()
    {
        eguneratuKontagailuaLeft();
        previousLeftTileIndex += 1;

        randomTrack(true);
        leftRoadSegments.Add(Instantiate(allLeftTracksList[numLeft],
                              new Vector3(leftRoadSegments[previousLeftTileIndex].transform.position.x,
                              leftRoadSegments[previousLeftTileIndex].transform.position.y + lastTileBounds.size.z * leftRoadSegments[previousLeftTileIndex].transform.localScale.y,
                              leftRoadSegments[previousLeftTileIndex].transform.position.z),
                             leftRoadSegments[previousLeftTileIndex].transform.GetChild(1).GetChild(0).rotation));
        deleteTile(true);

    }

    
    private void eguneratuKontagailuaRight()
    {
        currentRightTileIndex += 1;
        // Wraps to 0 past the last prefab, so with three prefabs the index runs 1, 2, 0, 1.
        if (currentRightTileIndex > allRightTracksList.Count - 1)
        {
            currentRightTileIndex = 0;
        }
    }

    private void eguneratuKontagailuaLeft()
    {
        currentLeftTileIndex += 1;
        if (currentLeftTileIndex > allLeftTracksList.Count - 1)
        {
            currentLeftTileIndex = 0;
        }
    }

    private void deleteTile(bool left)
    {
        if (left)
        {
            // Trims only once a third tile exists: the second add in Start gives [a, b, c] with
            // index 1, then a is removed and the index drops to 0 (b), so the next add bumps it to
            // 1, the newest tile c. The removed tile is destroyed after 5 seconds.
            if (leftRoadSegments.Count > 2)
            {
                var temp = leftRoadSegments[0];
                leftRoadSegments.Remove(leftRoadSegments[0]);
                Destroy(temp, 5);
                previousLeftTileIndex -= 1;
            }
        }
        else
        {
            if (rightRoadSegments.Count > 2)
            {
                var temp = rightRoadSegments[0];
                rightRoadSegments.Remove(rightRoadSegments[0]);
                Destroy(temp, 5);
                previousRightTileIndex -= 1;
            }
        }
        

    }


    // metodo honek num aldagaian 1 edo 2 gordetzen du
    // funtzioari parametro bida pasatuko zaio (left) eta ezker eta eskuineko aldagaietan gordeko du
    private void randomTrack(bool left)
    {
        if (left)
        {
            // Integer Range excludes the upper bound, so this yields 1 or 2. Rerolling until it
            // differs from the last pick makes the lane strictly alternate, so each list needs at
            // least three prefabs.
            int randomNum = Random.Range(1, 3);
            while (randomNum == numLeft) {
                randomNum = Random.Range(1, 3);
            }
            numLeft = randomNum;
        }
        else {
            int randomNum = Random.Range(1, 3);
            while (randomNum == numRight)
            {
                randomNum = Random.Range(1, 3);
            }
            numRight = randomNum;
        }
        
    }

}
