/*
 * Loads the traffic scene at the start of each test and plays it through Host commands: frames,
 * clicks on scripts, mouse, touch, scroll, platform changes and the gizmos dump. Assertions read
 * positions, active flags, UI texts, light states through semaforoController.Gorri and the static
 * anger level trafficController.haserreMaila. Setting Gorri or static fields before playGame
 * arranges each case.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;

public class TrafficTests
{
    [Fact]
    public void IntroCameraFliesItsLoopUntilPlaySetsTheCarsGoing()
    {
        Program.Load("traffic");
        Transform intro = Get("startCamera").transform;
        // Before playGame only the intro camera moves: after 100 frames it has flown forward
        // without turning, and after 200 it has turned.
        Do("frames 100");
        Assert.True(intro.position.z > -12);
        Assert.Equal(Quaternion.identity, intro.rotation);
        Do("frames 100");
        Assert.True(Quaternion.Angle(Quaternion.identity, intro.rotation) > 0);
        Assert.Equal(-18, Get("route1a/kotxea").transform.position.x);

        // Gizmos.DrawLine prints each line, so the dump is split on newlines; the fourth line runs
        // from (-12, 10, -12) to (12, 10, -11).
        string[] lines = Do("gizmos").Trim().Split('\n');
        Assert.Equal(4, lines.Length);
        Assert.Equal("line (-12.00, 10.00, -12.00) (12.00, 10.00, -11.00)", lines[3]);

        Do("click Script playGame", "frames 10");
        Assert.True(Get("mainCamera").activeSelf);
        Assert.False(intro.gameObject.activeSelf);
        Assert.True(Get("route1a/kotxea").transform.position.x > -18);
    }

    [Fact]
    public void CarsDriveTheirRoutesToTheEndAndRedHoldsThemUntilGreen()
    {
        Program.Load("traffic");
        var argia2 = Get<semaforoController>("argia2");
        argia2.Gorri = true;
        trafficController.haserreMaila = 2;
        // The held car angers only after the others have left.
        Get<trafficController>("Script").haserreTimer = 100;
        Transform held = Get("route2a/kotxea").transform;
        Do("click Script playGame", "frames 600");

        Assert.DoesNotContain(Engine.Objects, o => o.name == "route1a" || o.name == "route1b");
        Assert.Equal(1, trafficController.haserreMaila);
        Assert.InRange(held.position.z, -4.5f, -3.5f);

        argia2.Gorri = false;
        Do("frames 100");
        Assert.True(held.position.z > 0);
    }

    [Fact]
    public void QueuedCarStopsAndAngersEveryTwoDelaysUntilClear()
    {
        Program.Load("traffic");
        Get<semaforoController>("argia1").Gorri = true;
        Get<semaforoController>("argia2").Gorri = true;
        var queued = Get<PathController>("route1a/path");
        Do("click Script playGame", "frames 150");
        Assert.True(queued.StoppedByCar);
        Assert.Equal(1, trafficController.haserreMaila);

        // route1b and route2a wait at their red lights and route1a behind route1b: each adds 2.
        Do("frames 250");
        // From 1 at frame 150, three waiting cars adding 2 each give 1 + 6 = 7 by frame 400; the
        // level holds at 7 through frame 500 and reaches 7 + 6 = 13 by frame 700.
        Assert.Equal(7, trafficController.haserreMaila);
        Assert.Equal("7", Get<Text>("haserrea").text);
        Do("frames 100");
        Assert.Equal(7, trafficController.haserreMaila);
        Do("frames 200");
        Assert.Equal(13, trafficController.haserreMaila);

        Get<semaforoController>("argia1").Gorri = false;
        Do("frames 50");
        Assert.False(queued.StoppedByCar);
    }

    [Fact]
    public void ClickOrTapFlipsALightButNotWhileTimeIsStopped()
    {
        Program.Load("traffic");
        var argia1 = Get<semaforoController>("argia1");
        // GetMouseButtonDown is true only in the first frame after press, because Input.BeginFrame
        // compares buttonHeld with the frame before; the click at (515, 454) turns argia1 red.
        string output = Do("click Script playGame", "mouse 515 454", "press", "frames 1", "release", "frames 1");
        Assert.True(argia1.Gorri);
        Assert.Equal("luzRoja2", Get<Renderer>("argia1").material.GetTexture("_MainTex").name);
        Assert.Contains("sound audioClick", output);

        Do("platform Android touch", "touch 0 733 235 Began", "frames 1", "touch", "frames 1");
        Assert.True(Get<semaforoController>("argia2").Gorri);

        // With Time.timeScale at 0, the tap on argia1 changes nothing.
        Time.timeScale = 0;
        Do("touch 0 515 454 Began", "frames 1");
        Assert.True(argia1.Gorri);

        Time.timeScale = 1;
        // Input.mousePosition reads touches[0] while any touch is listed, so a leftover touch
        // would hide the pointer that the mouse command sets.
        Do("touch", "platform WebGLPlayer", "mouse 515 454", "press", "frames 1", "release");
        Assert.False(argia1.Gorri);
    }

    [Fact]
    public void CrashStopsTheCarsAndEndsTheGame()
    {
        Program.Load("traffic");
        // Left alone, the cars crash within 200 frames: the crash sound plays, jokoaMartxan turns
        // false and one car's smoke shows.
        string output = Do("click Script playGame", "frames 200");
        Assert.Contains("sound audioCarCrash", output);
        Assert.False(trafficController.jokoaMartxan);
        Assert.True(Get("route1a/kotxea/distanceController/smoke").activeSelf || Get("route2a/kotxea/distanceController/smoke").activeSelf);
        Vector3 car = Get("route1a/kotxea").transform.position;
        Do("frames 10");
        // Ten more frames leave route1a's car where it stopped.
        Assert.Equal(car, Get("route1a/kotxea").transform.position);
        Assert.NotEqual(0, Get("mainCamera").transform.position.x + Get("mainCamera").transform.position.z);

        Do("frames 30");
        // Thirty frames later the game-over panel shows, and the view goes back from mainCamera to
        // startCamera.
        Assert.True(Get("gameOver").activeSelf);
        Assert.Equal("ISTRIPUA GERTATU DA!", Get<Text>("gameOverText").text);
        Assert.False(Get("mainCamera").activeSelf);
        Assert.True(Get("startCamera").activeSelf);
    }

    [Fact]
    public void CameraPansAndZoomsWithinItsBounds()
    {
        Program.Load("traffic");
        Transform cam = Get("mainCamera").transform;
        var lens = Get<Camera>("mainCamera");
        // A drag of 300 pixels to the right moves the camera to x = 5.86, and dragging on to 2000
        // stops it at the bound x = 10.
        Do("click Script playGame", "mouse 640 360", "press", "frames 1", "mouse 940 360", "frames 1");
        Assert.Equal(5.86f, cam.position.x, 2);
        Do("mouse 2000 360", "frames 1", "release");
        Assert.Equal(10, cam.position.x);
        // fieldOfView starts at 60: scroll 1 gives 50, and scroll 5 stops at the lower bound 40.
        Do("scroll 1");
        Assert.Equal(50, lens.fieldOfView, 3);
        Do("scroll 5");
        Assert.Equal(40, lens.fieldOfView);

        // Two fingers drawn from 300 to 100 pixels apart widen the view from 40 to 60; at 1000
        // apart it holds at 40, and at 0 apart at 80.
        Do("platform Android touch", "touch 0 500 360 Began 1 800 360 Began", "frames 1", "touch 0 600 360 Moved 1 700 360 Moved", "frames 1");
        Assert.Equal(60, lens.fieldOfView, 3);
        Do("touch 0 0 360 Moved 1 1000 360 Moved", "frames 1");
        Assert.Equal(40, lens.fieldOfView);
        Do("touch 0 640 360 Moved 1 640 360 Moved", "frames 1");
        Assert.Equal(80, lens.fieldOfView);
        // One finger dragged 360 pixels down the screen moves the camera to z = -12.5, and a
        // second drag stops it at z = -18.
        Do("touch 0 640 360 Began", "frames 1", "touch 0 640 0 Moved", "frames 1");
        Assert.Equal(-12.5f, cam.position.z, 2);
        Do("touch 0 640 360 Began", "frames 1", "touch 0 640 0 Moved", "frames 1");
        Assert.Equal(-18, cam.position.z);
    }

    [Fact]
    public void CrashControllerStopsTimeWhileTheCameraDriftsAndTheGameEnds()
    {
        // With true passed to Load, the crash stops time: ISTRIPUA is printed, Time.timeScale is 0
        // and the camera's x still falls over the next frames.
        Program.Load("traffic", true);
        Transform cam = Get("mainCamera").transform;
        string output = Do("click Script playGame", "frames 200");
        Assert.Contains("ISTRIPUA", output);
        Assert.Equal(0, Time.timeScale);
        float x = cam.position.x;
        Do("frames 5");
        Assert.True(cam.position.x < x);
        Assert.False(Get("gameOver").activeSelf);

        Do("frames 30");
        Assert.True(Get("gameOver").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }
}
