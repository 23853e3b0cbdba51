/*
 * Loads the psiko2 scene at the start of each test and drives it through Host commands, then reads
 * object state, UI texts and the static fields of mainScriptPsiko2, GameManagerLeft and the pool
 * classes. Frame counts stand for time: 750 frames take the timer from 0:30 to 0:15, so a frame is
 * 0.02 s of game time. Sounds show up in the text Host.Do returns, since the AudioSource stub
 * prints each Play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;

public class Psiko2Tests
{
    [Fact]
    public void RoundCountsDownThirtySecondsAndEndsOnceWithThePercentages()
    {
        Program.Load("psiko2");
        // One frame sets the timer text to the full 0:30, and Time.timeScale stays 0 until
        // playGame.
        Do("frames 1");
        Assert.Equal("0:30", Get<Text>("timerText").text);
        Assert.Equal(0, Time.timeScale);

        Do("click script playGame");
        Assert.False(Get("HASIERA").activeSelf);
        Assert.True(Get("PauseBotoia").activeSelf);
        Assert.True(parallaxScroller.startParallax);
        Do("frames 750");
        Assert.Equal("0:15", Get<Text>("timerText").text);
        Assert.False(Get("BUKAERA").activeSelf);

        // 750 + 760 = 1510 frames, or 30.2 s, passes the 30 s round, so BUKAERA shows and time
        // stops again.
        Do("frames 760");
        Assert.True(Get("BUKAERA").activeSelf);
        Assert.Equal(0, Time.timeScale);
        float lost = mainScriptPsiko2.galdutakoPuntuakEzker + mainScriptPsiko2.galdutakoPuntuakEskuin;
        Assert.True(lost > 0);
        // Scores are percentages of 5000, so a lost total of 1250 reads "25"; puntuazioFinala
        // counts both sides and puntuazioFinalaEskuin only the right one.
        Assert.Equal(Mathf.RoundToInt(100 * lost / 5000).ToString(), Get<Text>("puntuazioFinala").text);
        Assert.Equal(Mathf.RoundToInt(100 * mainScriptPsiko2.galdutakoPuntuakEskuin / 5000).ToString(), Get<Text>("puntuazioFinalaEskuin").text);

        // Raising the left points after the end must leave the text unchanged, which shows that
        // the end runs once.
        mainScriptPsiko2.galdutakoPuntuakEzker = 5000;
        Do("frames 10");
        Assert.Equal(Mathf.RoundToInt(100 * lost / 5000).ToString(), Get<Text>("puntuazioFinala").text);
    }

    [Fact]
    public void EachCarFollowsItsOwnJoystickAndTiltsWithinItsLimits()
    {
        Program.Load("psiko2");
        Transform left = Get("carLeft").transform;
        Do("frames 1", "click script playGame", "axis carLeftHorizontal 1", "frames 20");
        Assert.Equal(-0.8f, left.position.x, 2);
        Assert.Equal(2, Get("carRight").transform.position.x, 2);
        // DeltaAngle maps eulerAngles.z, which lies in 0..360, to a signed angle, so 354 reads as
        // -6.
        float tilt = Mathf.DeltaAngle(0, left.rotation.eulerAngles.z);
        Assert.InRange(tilt, -7, -5);

        // One frame of the opposite axis turns the tilt back toward 0, and axis 0 levels the car
        // within one frame.
        Do("axis carLeftHorizontal -1", "frames 1");
        Assert.True(Mathf.DeltaAngle(0, left.rotation.eulerAngles.z) > tilt);
        Do("axis carLeftHorizontal 0", "frames 1");
        Assert.Equal(0, left.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void ObstaclesCostPointsOnlyInTheirOwnLaneAndOnceAStep()
    {
        Program.Load("psiko2");
        Do("frames 1", "click script playGame", "frames 1");
        // Each obstacle is a trigger BoxCollider tagged TrackGroup, set in a group under a tile
        // named tileDCH and placed right on a car: two on carRight and one on carLeft.
        var tile = new GameObject("tileDCH");
        foreach (string car in new[] { "carRight", "carRight", "carLeft" })
        {
            var group = new GameObject("group");
            group.transform.parent = tile.transform;
            var obstacle = new GameObject("obstacle") { tag = "TrackGroup" };
            obstacle.transform.parent = group.transform;
            obstacle.transform.position = Get(car).transform.position;
            obstacle.AddComponent<BoxCollider>().isTrigger = true;
        }
        // Physics.Step sends OnTriggerEnter on the first step that finds an overlap and
        // OnTriggerStay on later ones, so audioPitido shows in the output of these two frames.
        string output = Do("frames 2");
        float right = mainScriptPsiko2.galdutakoPuntuakEskuin;
        Do("frames 1");
        // Two obstacles overlap carRight, yet one frame adds 50/30 only once, and the obstacle on
        // carLeft leaves galdutakoPuntuakEzker at 0.
        Assert.Equal(right + 50f / 30, mainScriptPsiko2.galdutakoPuntuakEskuin, 4);
        Assert.Equal(0, mainScriptPsiko2.galdutakoPuntuakEzker);
        Assert.Contains("sound audioPitido", output);
    }

    [Fact]
    public void PauseStopsTimeWithThePercentagesAndResumes()
    {
        Program.Load("psiko2");
        Do("frames 1", "click script playGame", "frames 10");
        mainScriptPsiko2.galdutakoPuntuakEzker = 1250;
        mainScriptPsiko2.galdutakoPuntuakEskuin = 0;
        string output = Do("click script pauseClicked");
        Assert.Contains("sound audioClick", output);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Get("BUKAERA").activeSelf);
        Assert.Equal("25", Get<Text>("puntuazioFinala").text);
        // The Resources stub names each sprite after its file stem, so the sprite name tells which
        // image was loaded.
        Assert.Equal("botoia_play", Get<Image>("PauseBotoia").sprite.name);

        Do("click script pauseClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Get("BUKAERA").activeSelf);
        Assert.Equal("botoia_pause", Get<Image>("PauseBotoia").sprite.name);
    }

    [Fact]
    public void GoToMainLoadsTheLoadingSceneInPortrait()
    {
        Program.Load("psiko2");
        // Engine.Objects ends up empty because the stub's LoadScene destroys the root objects and
        // loads nothing.
        string output = Do("frames 1", "click script goToMain", "frames 1");
        Assert.Equal("main", variablesGlobales.currentScene);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.Contains("scene loading", output);
        Assert.Empty(Engine.Objects);
    }

    [Fact]
    public void RoadAddsATileAheadForEachTileEnteredAlternatingPieces()
    {
        Program.Load("psiko2");
        Do("frames 1", "click script playGame", "frames 500");
        var road = Get<roadParallax>("roadParallax");
        Assert.Equal(2, road.leftRoadSegments.Count);
        Assert.Equal(2, road.rightRoadSegments.Count);
        Assert.Equal(80, road.leftRoadSegments[1].transform.position.y, 3);
        Assert.Equal(47, Get("carLeft").transform.position.y, 2);

        // tileIZQ has seven letters, so name[7] is the digit after it, and tileIZQ3 gives 3;
        // sorted by y, neighbouring active pieces must differ.
        int[] pieces = Engine.Objects.Where(o => o.name.StartsWith("tileIZQ") && o.activeSelf).OrderBy(o => o.transform.position.y).Select(o => o.name[7] - '0').ToArray();
        Assert.DoesNotContain(0, pieces);
        for (int i = 1; i < pieces.Length; i++)
            Assert.NotEqual(pieces[i - 1], pieces[i]);
    }

    [Fact]
    public void TrackTheCarEntersGoesBackToItsPoolAndIsSpawnedAhead()
    {
        Program.Load("psiko2");
        Do("frames 1");
        var tracks = GameManagerLeft.Instance.AllocatedTrackListLeft;
        GameObject first = tracks[0];
        Do("click script playGame", "frames 50");
        // After 50 frames the list holds three tracks, and the first one allocated comes back,
        // still active, at the end of the list, 10 units above tracks[1].
        Assert.Equal(3, tracks.Count);
        Assert.Same(first, tracks[2]);
        Assert.True(first.activeSelf);
        Assert.Equal(10, first.transform.position.y - tracks[1].transform.position.y, 3);
    }

    [Fact]
    public void RecycledTrackWaitsInItsOwnLanesPoolUntilTheNextSpawn()
    {
        Program.Load("psiko2");
        Do("frames 1");
        Track prefab = Get<TrackCollectionLeft>("GameControllerLeft").trackPrefabs[0];
        Track track = GameManagerLeft.Instance.AllocatedTrackListLeft[0].GetComponent<Track>();
        // RecycleLeft deactivates the track and puts it in its prefab's left pool only; SpawnLeft
        // then hands back that same object and empties the pool.
        track.RecycleLeft();
        Assert.False(track.gameObject.activeSelf);
        Assert.Equal(1, ObjectPoolExtensionsLeft.CountLeft(prefab));
        Assert.Equal(0, ObjectPoolExtensionsRight.CountRight(Get<TrackCollectionRight>("GameControllerRight").trackPrefabs[0]));
        Assert.Same(track, prefab.SpawnLeft(Vector3.zero));
        Assert.Equal(0, ObjectPoolExtensionsLeft.CountLeft(prefab));
    }
}
