// Stand-in for the Unity engine's host-set input, screen and platform, and for its assets, sound,
// gizmos, scenes and UI (see README.md). The host sets what a device would.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, Android, WebGLPlayer }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;

        internal static void Reset()
        {
            width = 1280;
            height = 720;
            orientation = ScreenOrientation.LandscapeLeft;
            Application.platform = RuntimePlatform.WindowsEditor;
        }
    }

    public static class Input
    {
        /// <summary>Set by the host: the pointer, its button, the axes and the touches.</summary>
        public static Vector3 pointer;
        public static bool buttonHeld;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static bool touchSupported { get; set; }
        static bool heldBefore, down;

        // As on a phone, the first touch also stands for the mouse.
        public static Vector3 mousePosition => touches.Count > 0 ? (Vector3)touches[0].position : pointer;
        /// <summary>
        /// The button number is ignored, unlike Unity, where 0, 1 and 2 are distinct buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButton(int button) => buttonHeld;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        internal static void BeginFrame()
        {
            down = buttonHeld && !heldBefore;
            heldBefore = buttonHeld;
        }

        internal static void Reset()
        {
            pointer = Vector3.zero;
            buttonHeld = heldBefore = down = touchSupported = false;
            axes.Clear();
            touches.Clear();
        }
    }

    public class Texture2D : Object { }

    public class Sprite : Object { }

    public static class Resources
    {
        // A T named after the file where Resources/PATH.* lies next to the program, else null.
        public static T Load<T>(string path) where T : Object, new()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(file), stem = Path.GetFileName(file);
            // Unlike Unity, which loads the asset's data, this gives an empty new T that carries
            // only the file's name.
            return Directory.Exists(dir) && Directory.GetFiles(dir, stem + ".*").Length > 0 ? new T { name = stem } : null;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        public void SetTexture(string name, Texture2D texture) => textures[name] = texture;
        public Texture2D GetTexture(string name) => textures.TryGetValue(name, out Texture2D t) ? t : null;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Mesh : Object
    {
        public Bounds bounds;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class AudioSource : Component
    {
        float playedAt = float.NegativeInfinity;
        /// <summary>
        /// Playing lasts one second here whatever the sound, while in Unity it lasts until the
        /// clip's end.
        /// </summary>
        public bool isPlaying => Time.time < playedAt + 1;

        public void Play()
        {
            Console.WriteLine("sound " + name);
            playedAt = Time.time;
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine("line " + from + " " + to);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("scene " + sceneName);
            // No scene is loaded and the root objects present are only destroyed, while Unity
            // replaces them with the named scene's objects.
            foreach (GameObject o in Engine.Objects)
                if (o.transform.parent == null) Object.Destroy(o);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    // The scripts name this namespace only.
    internal class TMP_Text { }
}
