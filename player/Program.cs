// The start: does the host's part of Unity and no more. It builds the scene asked for, registers the
// prefabs that Resources.Load asks for, runs the frames and takes typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The scenes the player can build, by name: one line each, the scene in its own file.</summary>
    public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
    {
        ["Game"] = GameScene.Build,
        ["TJAPDemo"] = TJAPDemoScene.Build,
        ["Demo"] = DemoScene.Build,
        ["RateTest"] = RateTestScene.Build,
        ["TJMiniAdDemo"] = TJMiniAdDemoScene.Build,
        ["H5Test"] = H5TestScene.Build,
        ["iOSDemo"] = iOSDemoScene.Build,
    };

    /// <summary>What `screen` prints for the scene beyond its canvases and OnGUI labels.</summary>
    public static Action<List<string>> ExtraScreen;

    public static int Main(string[] args)
    {
        string scene = "Game";
        List<string> tjdk = new List<string>();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--platform") Application.platform = Enum.Parse<RuntimePlatform>(args[++i]);
            else if (args[i] == "--server") WWW.Server = args[++i];
            else if (args[i] == "--tjdk") tjdk.AddRange(args[++i].Split(',', StringSplitOptions.RemoveEmptyEntries));
            else scene = args[i];
        }
        Start(scene, tjdk);
        Console.WriteLine("> ready (" + scene + "); commands: swipe left|right|up|down, click <label>, key escape, drag <x> <y>, frames N, send <object> <method> <text>, answer <class> <method> <value>, java, run, pause, resume, screen, quit");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            Command(line);
        }
        Engine.Quit();
        if (Engine.QuitRequested) Console.WriteLine("> the game quit");
        return 0;
    }

    /// <summary>Registers the prefabs, runs the start-up methods, builds the scene and runs it until idle.</summary>
    public static void Start(string scene, IEnumerable<string> tjdk)
    {
        Engine.Reset();
        Engine.SceneBuilder = name =>
        {
            ExtraScreen = null;
            if (name == "AndroidDemo") name = "Demo";
            if (Scenes.TryGetValue(name, out Action build)) build();
            else Debug.LogError("no scene " + name);
        };
        Prefabs.Register(tjdk);
        Engine.Start(typeof(GameController).Assembly, scene);
        Engine.RunUntilIdle();
    }

    public static void Command(string line)
    {
        string[] w = line.Split(' ', 2);
        string rest = w.Length > 1 ? w[1] : "";
        switch (w[0])
        {
            case "swipe":
                Swipe(rest);
                break;
            case "click":
                Click(rest);
                break;
            case "key":
                if (rest == "escape") Input.PressKey(KeyCode.Escape);
                break;
            case "drag":
                Pointer.Drag(rest);
                break;
            case "frames":
                Engine.Run(int.Parse(rest));
                Print(Screen());
                return;
            case "send":
                string[] s = rest.Split(' ', 3);
                GameObject target = GameObject.Find(s[0]);
                if (target == null) Console.WriteLine("> no object " + s[0]);
                else target.SendMessage(s[1], s.Length > 2 ? s[2] : "");
                break;
            case "answer":
                string[] a = rest.Split(' ', 3);
                AndroidJavaObject.Answer(a[0], a[1], a.Length > 2 ? a[2] : "");
                return;
            case "pause":
                Engine.Pause(true);
                break;
            case "resume":
                Engine.Pause(false);
                break;
            case "run":
                AndroidJavaObject.RunHanded();
                break;
            case "java":
                foreach (JavaCall call in AndroidJavaObject.TakeCalls()) Console.WriteLine("java: " + call);
                return;
            case "screen":
                Print(Screen());
                return;
            default:
                Console.WriteLine("> unknown command");
                return;
        }
        Engine.RunUntilIdle();
        Print(Screen());
    }

    /// <summary>A finger down at the centre, dragged a third of the screen, then lifted.</summary>
    private static void Swipe(string dir)
    {
        Vector3 c = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
        float d = UnityEngine.Screen.width / 3f;
        Vector3 to = dir switch
        {
            "left" => c + Vector3.left * d,
            "right" => c + Vector3.right * d,
            "up" => c + Vector3.up * d,
            _ => c + Vector3.down * d,
        };
        Input.SetMouse(c, true);
        Engine.Step();
        Input.SetMouse(to, true);
        Engine.Step();
        Input.SetMouse(to, false);
    }

    /// <summary>A visible UI button whose label (its text or its name) matches, else an OnGUI button.</summary>
    private static void Click(string label)
    {
        Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b =>
            Visible(b.gameObject) && (b.name == label || b.GetComponentsInChildren<Text>().Any(t => t.text == label)));
        if (button != null)
        {
            // Unity's event system logs an exception in a handler and the game goes on.
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        else if (GUILayout.Drawn.Contains("[" + label + "]")) GUILayout.Click(label);
        else Console.WriteLine("> no button " + label);
    }

    /// <summary>Active, and in no canvas group that is hidden.</summary>
    public static bool Visible(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            CanvasGroup g = t.GetComponent<CanvasGroup>();
            if (g != null && g.alpha == 0) return false;
        }
        return go.activeInHierarchy;
    }

    /// <summary>The visible canvases with their texts and buttons, the OnGUI labels, and the scene's own view.</summary>
    public static List<string> Screen()
    {
        List<string> lines = new List<string>();
        foreach (Canvas canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
        {
            List<string> items = new List<string>();
            Walk(canvas.transform, items);
            if (items.Count > 0) lines.Add("canvas " + canvas.name + ": " + string.Join("  ", items));
        }
        if (GUILayout.Drawn.Count > 0) lines.Add("gui: " + string.Join("  ", GUILayout.Drawn));
        ExtraScreen?.Invoke(lines);
        return lines;
    }

    private static void Walk(Transform t, List<string> items)
    {
        if (!Visible(t.gameObject)) return;
        if (t.GetComponent<Button>() != null) items.Add("[" + t.name + "]");
        Text text = t.GetComponent<Text>();
        if (text != null && text.text.Length > 0) items.Add(t.name + ": " + text.text);
        foreach (Transform child in t) Walk(child, items);
    }

    private static void Print(List<string> lines)
    {
        foreach (string l in lines) Console.WriteLine(l);
    }
}
