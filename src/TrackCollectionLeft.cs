using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the left lane's tracks from its pools: a row at start, and one ahead of the last
/// allocated track each time a track is recycled.
/// </summary>
public class TrackCollectionLeft : MonoBehaviour
{
    public Track[] trackPrefabs;
    public int numberOfTracks = 3;
    public float trackLength = 10;

    void Start()
    {
        foreach (Track prefab in trackPrefabs) {
            prefab.CreatePoolLeft();
        }
        for (int i = 0; i < numberOfTracks; i++) {
            SpawnTrack();
        }
    }

    public void RecycleTrack(GameObject track)
    {
        GameManagerLeft.Instance.AllocatedTrackListLeft.Remove(track);
        track.GetComponent<Track>().RecycleLeft();
        SpawnTrack();
    }

    // A prefab with a track waiting in its pool is taken first, so pooled tracks are reused.
    void SpawnTrack()
    {
        List<GameObject> allocated = GameManagerLeft.Instance.AllocatedTrackListLeft;
        Track prefab = trackPrefabs[Random.Range(0, trackPrefabs.Length)];
        foreach (Track t in trackPrefabs) {
            if (ObjectPoolExtensionsLeft.CountLeft(t) > 0) {
                prefab = t;
            }
        }
        Vector3 position = allocated.Count > 0 ? allocated[allocated.Count - 1].transform.position + new Vector3(0, trackLength, 0) : transform.position;
        allocated.Add(prefab.SpawnLeft(position, Quaternion.identity).gameObject);
    }
}
