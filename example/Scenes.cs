/*
 * Builds the traffic and Psiko2 scenes in code: Obj creates, parents and places each object, and
 * the components and field values the scripts expect are added after it. Traffic makes two lights,
 * two cameras, the trafficController object and three routes, each with a path of nodes and a car.
 * Psiko2 makes the road tiles, a camera carrying two cars, one controller for each lane with an
 * inactive track prefab, and the timer script. Order matters because AddComponent or
 * SetActive(true) on an active object runs Awake at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes in code, as their scene files would hold them.
/// </summary>
public static class Scenes
{
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        if (parent != null) o.transform.parent = parent.transform;
        // Set after the parent, so the numbers are local and follow the parent's rotation. For
        // example, distanceController's z 1.75 on a car turned by Euler(0, 90, 0) lands 1.75 along
        // world x.
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    static void Box(GameObject o, float x, float y, float z, bool trigger = false)
    {
        var box = o.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
    }

    static Text Label(string name, GameObject parent = null) => Obj(name, parent).AddComponent<Text>();

    // Route 1 runs along x and route 2 along z; they cross at the origin. With "crash" the cars
    // also get crashController.
    public static void Traffic(bool crash)
    {
        Obj("audioClick").AddComponent<AudioSource>();
        Obj("audioCarCrash").AddComponent<AudioSource>();

        // argia1 stands alone at (-4, 0, 3). argia2 sits at the pole's local origin and so shares
        // (3, 0, -4), which puts each light beside one route's light node at -4.
        var argia1 = Obj("argia1", null, -4, 0, 3, "argia");
        argia1.AddComponent<Renderer>();
        argia1.AddComponent<semaforoController>();
        Box(argia1, 2, 2, 2);
        var pole = Obj("semaforoa", null, 3, 0, -4, "semaforo");
        Box(pole, 2, 2, 2);
        Obj("oina", pole);
        Obj("besoa", pole);
        var argia2 = Obj("argia2", pole);
        argia2.AddComponent<Renderer>();
        argia2.AddComponent<semaforoController>();

        // Euler(90, 0, 0) turns forward (0, 0, 1) into (0, -1, 0), so the camera looks straight
        // down from 20 units up. Camera.main finds it through the MainCamera tag.
        var main = Obj("mainCamera", null, 0, 20, 0, "MainCamera");
        main.transform.rotation = Quaternion.Euler(90, 0, 0);
        main.AddComponent<Camera>();
        main.AddComponent<cameraController>();

        var intro = Obj("startCamera", null, 12, 10, -12);
        intro.AddComponent<Camera>();
        var follower = intro.AddComponent<cameraPathFollower>();
        follower.pathParent = Obj("cameraPath").transform;
        // cameraPath sits at the origin, so these local points are world points. The first lies
        // one unit from the start at (12, 10, -12), and the rest run round the corners of a
        // 24-unit square.
        foreach (var p in new[] { new Vector3(12, 10, -11), new Vector3(12, 10, 12), new Vector3(-12, 10, 12), new Vector3(-12, 10, -12) })
            Obj("point", follower.pathParent.gameObject, p.x, p.y, p.z);
        follower.lookAtTarget = Obj("lookAt").transform;
        follower.startTransform = Obj("cameraStart", null, 12, 10, -12).transform;

        // Its fields are set before its Awake, as a scene file would have them.
        var scriptObject = Obj("Script");
        scriptObject.SetActive(false);
        var script = scriptObject.AddComponent<trafficController>();
        script.haserreTimer = 3;
        // The labels are root objects and stay active while Script is off. gameOverText sits under
        // the panel and hides with it.
        script.haserreText = Label("haserrea");
        script.gameOverPanel = Obj("gameOver");
        script.gameOverText = Label("gameOverText", script.gameOverPanel);
        // The Awake run here looks up both cameras, so they must already exist. startCamera must
        // also be active, because GameObject.Find skips inactive objects.
        scriptObject.SetActive(true);

        var route1 = Obj("route1", null, 0, 0, 0, "route1");
        var route2 = Obj("route2", null, 0, 0, 0, "route2");
        // Node 2, at x -4, is the light node, four units before the crossing at 0.
        var along = new[] { new Vector3(-18, 0, 0), new Vector3(-10, 0, 0), new Vector3(-4, 0, 0), new Vector3(4, 0, 0), new Vector3(18, 0, 0) };
        Route("route1a", route1, along, "1", 0, Quaternion.Euler(0, 90, 0), crash);
        // Route 1's two cars start at nodes 0 and 1, that is x -18 and x -10. Euler(0, 90, 0)
        // turns their forward from +z to +x.
        Route("route1b", route1, along, "1", 1, Quaternion.Euler(0, 90, 0), crash);
        // ConvertAll moves each x into z, so (-18, 0, 0) becomes (0, 0, -18) and route 2's light
        // node lies at z -4. Identity leaves its car facing +z.
        Route("route2a", route2, System.Array.ConvertAll(along, v => new Vector3(v.z, 0, v.x)), "2", 0, Quaternion.identity, crash);
    }

    // A route root holds its path (the light on node 2), its car and its horn.
    static void Route(string name, GameObject group, Vector3[] nodes, string light, int currentNode, Quaternion facing, bool crash)
    {
        var root = Obj(name, group, 0, 0, 0, group.tag);
        var path = Obj("path", root);
        for (int i = 0; i < nodes.Length; i++)
        {
            var node = Obj("node" + i, path, nodes[i].x, nodes[i].y, nodes[i].z).AddComponent<Node>();
            node.semaforoController = i == 2;
            node.semaforoaNumber = i == 2 ? light : "0";
        }
        var car = Obj("kotxea", root, 0, 0, 0, group.tag);
        car.transform.rotation = facing;
        car.AddComponent<Rigidbody>();
        Box(car, 1.5f, 1, 1.5f);
        car.AddComponent<kotxeController>();
        if (crash) car.AddComponent<crashController>();
        // The trigger spans 1.25 to 2.25 ahead of the car's center, so it begins 0.5 past the
        // front of the car's 1.5-deep box.
        var distance = Obj("distanceController", car, 0, 0, 1.75f);
        Box(distance, 1, 1, 1, true);
        Obj("smoke", distance).SetActive(false);
        Obj("audioClaxon", root).AddComponent<AudioSource>();
        // The path object is active, so AddComponent runs any Awake before these fields are set.
        // Start, sent in the next frame, sees them.
        var controller = path.AddComponent<PathController>();
        controller.MoveSpeed = 0.1f;
        controller.RotationSpeed = 5;
        controller.CurrentNode = currentNode;
    }

    // The left lane is "IZQ", the right "DCH". Pieces 1 and 2 carry an obstacle in their lane.
    static GameObject Tile(string lane, int piece, float laneX)
    {
        var tile = Obj("tile" + lane + piece, null, 0, 0, 0, "tile");
        Box(tile, 8, 8, 2, true);
        var obstacles = Obj("obstacles", tile);
        var model = Obj("model", tile);
        Obj("mesh", model).AddComponent<MeshFilter>().mesh.bounds = new Bounds(Vector3.zero, new Vector3(4, 0, 10));
        if (piece > 0) Box(Obj("obstacle", obstacles, laneX, piece == 1 ? 2 : -2, 0, "TrackGroup"), 1, 1, 2, true);
        tile.SetActive(false);
        return tile;
    }

    static GameObject Car(string name, string tag, float x, GameObject camera)
    {
        // Local (x, -3, 10) under the camera at (0, 0, -10) puts carLeft at (-2, -3, 0) and
        // carRight at (2, -3, 0).
        var car = Obj(name, camera, x, -3, 10, tag);
        car.AddComponent<Rigidbody>();
        Box(car, 1, 1, 1);
        var joystick = car.AddComponent<Joystick>();
        // Each stick reads its own axis, so "axis carLeftHorizontal 1" steers only the left car.
        joystick.axisName = name + "Horizontal";
        car.AddComponent<joystickControl>().joystick = joystick;
        return car;
    }

    /// <summary>
    /// MoveTrackByVelocity and the manager are added while the prefab is active, so they wake on
    /// it. Track is added after SetActive(false) and does not wake on the prefab. The inactive
    /// prefab gets no Start or Update.
    /// </summary>
    static Track TrackPrefab<TManage>(string name) where TManage : MonoBehaviour, new()
    {
        var track = Obj(name);
        track.AddComponent<Rigidbody>();
        Box(track, 4, 8, 2, true);
        track.AddComponent<MoveTrackByVelocity>();
        track.AddComponent<TManage>();
        track.SetActive(false);
        return track.AddComponent<Track>();
    }

    public static void Psiko2()
    {
        Obj("audioClick").AddComponent<AudioSource>();
        Obj("audioPitido").AddComponent<AudioSource>();
        Obj("PauseBotoia").AddComponent<Image>();
        var bukaera = Obj("BUKAERA");
        Obj("HASIERA");

        var road = Obj("roadParallax").AddComponent<roadParallax>();
        for (int piece = 0; piece < 3; piece++)
        {
            road.allLeftTracksList.Add(Tile("IZQ", piece, -2));
            road.allRightTracksList.Add(Tile("DCH", piece, 2));
        }

        var camera = Obj("mainCamera", null, 0, 0, -10, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<parallaxScroller>();
        Car("carLeft", "Carleft", -2, camera);
        Car("carRight", "CarRight", 2, camera);

        // The first track spawns at this y 20 while no track is allocated. With trackLength 10,
        // the next two follow at y 30 and y 40.
        var left = Obj("GameControllerLeft", null, -2, 20, 0);
        left.AddComponent<GameManagerLeft>();
        left.AddComponent<TrackCollectionLeft>().trackPrefabs = new[] { TrackPrefab<ManageTracksLeft>("trackLeft") };
        var right = Obj("GameControllerRight", null, 2, 20, 0);
        right.AddComponent<GameManagerRight>();
        right.AddComponent<TrackCollectionRight>().trackPrefabs = new[] { TrackPrefab<ManageTracksRight>("trackRight") };

        var script = Obj("script").AddComponent<mainScriptPsiko2>();
        script.timeLeft = 30;
        script.timerText = Label("timerText");
        script.galdutakoPuntuak = Label("galdutakoPuntuak");
        script.puntuazioFinala = Label("puntuazioFinala", bukaera);
        script.puntuazioFinalaEzker = Label("puntuazioFinalaEzker", bukaera);
        script.puntuazioFinalaEskuin = Label("puntuazioFinalaEskuin", bukaera);
    }
}
