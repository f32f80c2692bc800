/*
 * Assembles the playable scene in code instead of loading it: it creates each object with its
 * components, fills the inspector fields of the camera, ball, UI, level and background scripts,
 * and wires the UI buttons to GameController. Root objects are created inactive and recorded in
 * roots, so no script wakes up while references are still missing, and the final loop activates
 * them all at once. Board then draws the built level as text for Program.ExtraScreen, and
 * MiniAdIcon.Build adds the promo icon on top.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The Game scene: the objects and inspector values that the game's scripts expect.</summary>
public static class GameScene
{
    /// <summary>
    /// Layer numbers for floor or wall cubes and for gems. The player's masks, the prefabs and
    /// Board all read them from here, so changing one value changes all three together.
    /// </summary>
    public const int GroundLayer = 8, DiamondLayer = 9;

    /// <summary>The level textures: Levels/*.png beside the program, in name order.</summary>
    public static string LevelFolder = Path.Combine(AppContext.BaseDirectory, "Levels");

    /// <summary>
    /// The inactive root objects made by Make during one Build, activated together at its end.
    /// </summary>
    private static readonly List<GameObject> roots = new List<GameObject>();

    public static void Build()
    {
        // Cleared first so a second Build does not reactivate objects left from an earlier one.
        roots.Clear();
        // The ball's and the camera's components come first, so their Start runs before the controllers'.
        GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(CameraController));
        cam.tag = "MainCamera";
        CameraController camera = cam.GetComponent<CameraController>();
        camera.closestPos = new Vector3(0, 8, -3);
        camera.farthestPos = new Vector3(0, 26, -10);

        GameObject ball = Make("Player", null, typeof(MeshRenderer), typeof(Animator), typeof(PlayerController));
        PlayerController player = ball.GetComponent<PlayerController>();
        player.playerMeshRenderer = ball.GetComponent<MeshRenderer>();
        player.playerMeshRenderer.material = new Material("Player");
        player.playerColors = new[] { new Color(1, 0.4f, 0.7f), new Color(1, 0.6f, 0.1f), new Color(0.3f, 0.8f, 1), new Color(0.6f, 0.4f, 1), new Color(0.4f, 0.9f, 0.4f) };
        player.moveSpeed = 15;
        player.swipeDetectionThreshold = 10;
        // The masks come from the layers: 1 << 8 is 256 for ground and 1 << 9 is 512 for gems.
        player.ground = 1 << GroundLayer;
        player.diamondMask = 1 << DiamondLayer;
        player.paintParticles = Make("Paint Particles", ball.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        player.diamondParticles = Make("Diamond Particles", null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();

        GameObject canvas = Make("Canvas", null, typeof(Canvas));
        CanvasGroup menu = Make("MENU", canvas.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        CanvasGroup game = Make("GAME", canvas.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        CanvasGroup complete = Make("LEVELCOMPLETE", canvas.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>();

        GameController controller = Make("GameController", null, typeof(GameController)).GetComponent<GameController>();
        controller.playerController = player;
        controller.MENU = menu;
        controller.GAME = game;
        controller.LEVELCOMPLETE = complete;
        controller.menuLevelText = Label("Level", menu.transform, "");
        Button play = Make("Play", menu.transform, typeof(Button)).GetComponent<Button>();
        Button sound = Make("Sound", menu.transform, typeof(Button)).GetComponent<Button>();
        controller.soundOn = Label("SoundOn", sound.transform, "声音 开").gameObject;
        controller.soundOff = Label("SoundOff", sound.transform, "声音 关").gameObject;
        controller.gameLevelText = Label("Level", game.transform, "");
        controller.endBGImage = Make("Background", complete.transform, typeof(Image)).GetComponent<Image>();
        controller.endLevelText = Label("Level", complete.transform, "");
        Button next = Make("Next", complete.transform, typeof(Button)).GetComponent<Button>();
        Button home = Make("Home", complete.transform, typeof(Button)).GetComponent<Button>();
        controller.levelCompleteParticles = new[]
        {
            Make("Confetti Left", complete.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>(),
            Make("Confetti Right", complete.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>(),
        };
        play.onClick.AddListener(controller.SetGame);
        next.onClick.AddListener(controller.SpawnNextLevel);
        home.onClick.AddListener(controller.EndToHome);
        sound.onClick.AddListener(controller.SoundSwitch);

        LevelManager levels = Make("LevelManager", null, typeof(LevelManager)).GetComponent<LevelManager>();
        levels.playerController = player;
        levels.gameController = controller;
        levels.cameraController = camera;
        // Every PNG in LevelFolder, sorted by ordinal name, so "10.png" comes before "2.png". Each
        // file becomes one level texture, and a missing folder makes GetFiles throw, which stops
        // Build here.
        levels.levels = Directory.GetFiles(LevelFolder, "*.png").OrderBy(f => f, StringComparer.Ordinal).Select(Texture2D.FromFile).ToArray();
        // Level cubes and gems carry a BoxCollider, and Board reads the level back from those
        // colliders and their layer.
        levels.cubePrefab = Engine.Prefab("Cube", typeof(MeshRenderer), typeof(BoxCollider));
        levels.cubePrefab.layer = GroundLayer;
        levels.cubePrefab.GetComponent<MeshRenderer>().material = new Material("Wall");
        levels.diamondPrefab = Engine.Prefab("Diamond", typeof(MeshRenderer), typeof(BoxCollider));
        levels.diamondPrefab.layer = DiamondLayer;
        levels.diamondPrefab.GetComponent<MeshRenderer>().material = new Material("Diamond") { color = Color.blue };
        levels.groundMaterial = new Material("Ground") { color = new Color(0.2f, 0.2f, 0.25f) };
        player.levelManager = levels;
        controller.levelManager = levels;

        GameObject backs = Make("Backgrounds", null);
        GameObject[] backgrounds = new GameObject[4];
        for (int i = 0; i < backgrounds.Length; i++)
        {
            backgrounds[i] = Make("Background " + (i + 1), backs.transform, typeof(MeshRenderer));
            // All backgrounds start inactive, and the first one is handed to BackgroundManager as
            // preGameObject.
            backgrounds[i].SetActive(false);
        }
        BackgroundManager background = backs.AddComponent<BackgroundManager>();
        // BackgroundManager keeps these fields non-public, so Set writes them by reflection.
        Set(background, "backgrounds", backgrounds);
        Set(background, "preGameObject", backgrounds[0]);
        controller.backgroundManager = background;

        Make("BuildVersion", null, typeof(VELMENEX.DevKit.BuildVersion.Info));

        // As a scene load does: every value is in place before the first Awake.
        foreach (GameObject go in roots) go.SetActive(true);
        // Assigned with = so it replaces any earlier screen hook. MiniAdIcon.Build then adds its
        // own hook with +=, so these two calls must stay in this order.
        Program.ExtraScreen = lines => Board(player, lines);
        MiniAdIcon.Build();
    }

    /// <summary>An object under parent, or a root kept inactive until the scene is built.</summary>
    private static GameObject Make(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name);
        if (parent == null)
        {
            // Roots stay inactive, so the components added below do not run until Build activates
            // them; children follow their root.
            go.SetActive(false);
            roots.Add(go);
        }
        else go.transform.SetParent(parent, false);
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    private static Text Label(string name, Transform parent, string text)
    {
        Text t = Make(name, parent, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    private static void Set(object target, string field, object value)
    {
        // Looks up an instance field that is not public. If the name is not found, GetField
        // returns null and SetValue throws, so a renamed field stops Build.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>The top view: # wall, . floor, o painted floor, * gem, @ ball; rows from far (up) to near.</summary>
    private static void Board(PlayerController player, List<string> lines)
    {
        // Cells are keyed by rounded x and z, and a later write to the same cell replaces the
        // earlier one.
        Dictionary<(int, int), char> cells = new Dictionary<(int, int), char>();
        // Painted floor is recognised by sharing the ball's current material colour.
        Color paint = player.playerMeshRenderer.sharedMaterial.color;
        // Ordered by layer so that gems (layer 9) are written after the floor (layer 8) beneath
        // them and win the cell.
        foreach (BoxCollider box in UnityEngine.Object.FindObjectsOfType<BoxCollider>().OrderBy(b => b.gameObject.layer))
        {
            Vector3 p = box.transform.position;
            // Checked in this order: gem, then anything above y 0.5 as wall, then floor in the
            // paint colour, else plain floor.
            char c = box.gameObject.layer == DiamondLayer ? '*' : p.y > 0.5f ? '#' : box.GetComponent<MeshRenderer>().sharedMaterial.color == paint ? 'o' : '.';
            cells[(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.z))] = c;
        }
        // No colliders means no level has been built, so nothing is added, not even the header.
        if (cells.Count == 0) return;
        // The ball is written last and overwrites whatever cell it stands on.
        cells[(Mathf.RoundToInt(player.transform.position.x), Mathf.RoundToInt(player.transform.position.z))] = '@';
        lines.Add("board: LEVEL " + GameController.LEVEL + "  COINS " + GameController.COINS);
        int x0 = cells.Keys.Min(k => k.Item1), x1 = cells.Keys.Max(k => k.Item1);
        // Rows run from the largest z down, so far rows print on top.
        for (int z = cells.Keys.Max(k => k.Item2); z >= cells.Keys.Min(k => k.Item2); z--)
        {
            char[] row = new char[x1 - x0 + 1];
            // Columns start at the smallest x: with x from -2 to 1 the row holds 4 chars and x =
            // -2 lands at index 0. Empty cells are spaces, and those at the row's end are trimmed.
            for (int x = x0; x <= x1; x++) row[x - x0] = cells.TryGetValue((x, z), out char c) ? c : ' ';
            lines.Add("  " + new string(row).TrimEnd());
        }
    }
}
