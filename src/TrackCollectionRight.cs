using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the right lane's tracks from its pools: a row at start, and one ahead of the last
/// allocated track each time a track is recycled.
/// </summary>
public class TrackCollectionRight : MonoBehaviour
{
    public Track[] trackPrefabs;
    public int numberOfTracks = 3;
    public float trackLength = 10;

    void Start()
    {
        foreach (Track prefab in trackPrefabs) {
            prefab.CreatePoolRight();
        }
        for (int i = 0; i < numberOfTracks; i++) {
            SpawnTrack();
        }
    }

    public void RecycleTrack(GameObject track)
    {
        GameManagerRight.Instance.AllocatedTrackListRight.Remove(track);
        track.GetComponent<Track>().RecycleRight();
        SpawnTrack();
    }

    // A prefab with a track waiting in its pool is taken first, so pooled tracks are reused.
    void SpawnTrack()
    {
        List<GameObject> allocated = GameManagerRight.Instance.AllocatedTrackListRight;
        Track prefab = trackPrefabs[Random.Range(0, trackPrefabs.Length)];
        foreach (Track t in trackPrefabs) {
            if (ObjectPoolExtensionsRight.CountRight(t) > 0) {
                prefab = t;
            }
        }
        Vector3 position = allocated.Count > 0 ? allocated[allocated.Count - 1].transform.position + new Vector3(0, trackLength, 0) : transform.position;
        allocated.Add(prefab.SpawnRight(position, Quaternion.identity).gameObject);
    }
}
