/*
 * Loads the scene named by the first argument, then turns each line of standard input into input
 * settings or engine actions until the input ends. Load always clears the engine first and then
 * builds the scene through Scenes. Input commands change the static Input fields that scripts read
 * in later frames, so pointer, button and touch settings persist until another command changes
 * them. Only frames and scroll advance time, in frames of 0.02 real seconds. Find, Click and Show
 * locate objects by path, then call or print their public members by reflection.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: builds a scene, then plays the commands typed on standard input on the engine
/// stand-in, one a line, until the input ends.
/// </summary>
public static class Program
{
    const string Usage = "commands: frames N | mouse X Y | press | release | scroll V | touch [ID X Y PHASE]... | axis NAME V | platform NAME [touch] | click OBJECT METHOD | show OBJECT[/CHILD...] | gizmos";

    public static void Main(string[] args)
    {
        // Any second argument, whatever its text, turns on the crash variant. An unknown scene
        // name makes Load return false, which prints the usage.
        if (args.Length == 0 || !Load(args[0], args.Length > 1))
        {
            Console.WriteLine("usage: example traffic [crash] | psiko2");
            return;
        }
        // ReadLine returns null at the end of input, which ends the program. Each line, including
        // any frames it plays, finishes before the next line is read.
        for (string line; (line = Console.ReadLine()) != null;)
            Command(line);
    }

    public static bool Load(string scene, bool crash = false)
    {
        // The reset runs before the name is checked, so even an unknown name leaves an empty scene
        // with time, input and screen at their starting values.
        Engine.Reset();
        if (scene == "traffic") Scenes.Traffic(crash);
        else if (scene == "psiko2") Scenes.Psiko2();
        else return false;
        return true;
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float F(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

    public static void Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.Length == 0 ? "" : w[0])
            {
                case "": break;
                // Each frame is 0.02 real seconds, so "frames 50" plays one real second. A count
                // of zero or less plays nothing.
                case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(0.02f); break;
                case "mouse": Input.pointer = new Vector3(F(w[1]), F(w[2]), 0); break;
                case "press": Input.buttonHeld = true; break;
                case "release": Input.buttonHeld = false; break;
                case "scroll": // the wheel turns for one frame
                    Input.axes["Mouse ScrollWheel"] = F(w[1]);
                    Engine.Frame(0.02f);
                    Input.axes["Mouse ScrollWheel"] = 0;
                    break;
                case "touch":
                    Input.touches.Clear();
                    // Touches come in groups of four words: "touch 0 100 200 Began 1 50 60 Moved"
                    // gives two touches. A trailing group shorter than four is dropped, and
                    // "touch" alone leaves none.
                    for (int i = 1; i + 3 < w.Length; i += 4)
                        Input.touches.Add(new Touch { fingerId = int.Parse(w[i]), position = new Vector2(F(w[i + 1]), F(w[i + 2])), phase = Enum.Parse<TouchPhase>(w[i + 3]) });
                    break;
                case "axis": Input.axes[w[1]] = F(w[2]); break;
                case "platform":
                    Application.platform = Enum.Parse<RuntimePlatform>(w[1]);
                    Input.touchSupported = w.Length > 2 && w[2] == "touch";
                    break;
                case "click": Click(Find(w[1]), w[2]); break;
                case "show": Show(Find(w[1])); break;
                case "gizmos": Engine.DrawGizmos(); break;
                default: Console.WriteLine(Usage); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // Missing words and unparsable numbers print the usage. An ArgumentException, which
            // also covers Find's "no object" and Enum.Parse on an unknown name, prints its own
            // message. Other exceptions, such as those that Invoke wraps in Click, are not caught.
            Console.WriteLine(e is ArgumentException ? e.Message : Usage);
        }
    }

    // The first object of that name, active or not, then its children by name.
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // Engine.Objects holds every object, children included, in creation order. So "kotxea"
        // alone finds route1a's car, while "route2a/kotxea" reaches route 2's car; later segments
        // match direct children only.
        Transform t = Engine.Objects.Find(o => o.name == names[0])?.transform;
        for (int i = 1; t != null && i < names.Length; i++)
            t = t.Find(names[i]);
        if (t == null) throw new ArgumentException("no object " + path);
        return t.gameObject;
    }

    // As a UI button does: a public method of a script on the object.
    static void Click(GameObject o, string method)
    {
        foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour>())
        {
            // GetMethod with an empty type list takes only a public method without parameters,
            // instance or static. Scripts are tried in component order, and the first that has the
            // method wins.
            MethodInfo m = script.GetType().GetMethod(method, Type.EmptyTypes);
            if (m != null)
            {
                m.Invoke(script, null);
                return;
            }
        }
        Console.WriteLine("no method " + method);
    }

    static void Show(GameObject o)
    {
        Console.WriteLine($"{o.name} position {o.transform.position} rotation {o.transform.rotation.eulerAngles} active {o.activeInHierarchy}");
        // Transform is skipped because its state is in the header line. The output lists public
        // instance fields, inherited ones included, and the type's own public static fields,
        // except Component's gameObject.
        foreach (Component c in o.GetComponents<Component>())
            if (!(c is Transform))
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
                    if (f.DeclaringType != typeof(Component))
                        Console.WriteLine($"  {c.GetType().Name}.{f.Name} = {Value(f.GetValue(c))}");
    }

    /// <summary>
    /// Text prints quoted, a Material prints its "_MainTex" texture, other engine objects print
    /// their name and collections their count. A null field prints empty.
    /// </summary>
    static object Value(object v) =>
        v is Text t ? "\"" + t.text + "\"" : v is Material m ? "texture " + m.GetTexture("_MainTex") : v is UnityEngine.Object o ? o.name : v is ICollection c ? c.Count + " items" : v;
}
