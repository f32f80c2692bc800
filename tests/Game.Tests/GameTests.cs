/*
 * Plays the Game scene through typed commands such as "click", "swipe" and "key", then reads
 * Program.Screen. Its first line is the canvas and the following lines draw the board. Start
 * resets the host and can seed the saved zero-based LEVEL, so a saved 4 shows "Level: 5". GsaSpy,
 * added to TJDK.GO, records the level starts and finishes the game reports. The tests check menu
 * text, board layout after swipes, saved progress, ad calls, sound settings, swipe detection and
 * level wrap-around.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VELMENEX.DevKit;
using Xunit;

/// <summary>The Game scene as the player builds it, played through typed commands.</summary>
public class GameTests
{
    /// <summary>What the analytics provider on the TJDK object was sent.</summary>
    private class GsaSpy : TJGsa.Api
    {
        /// <summary>
        /// Only level start and finish are overridden, so other analytics calls are not recorded.
        /// </summary>
        public List<string> Sent = new List<string>();
        public override void LevelStart(TJGsa.Param param) => Sent.Add("start " + param.id);
        public override void LevelFinish(TJGsa.Param param) => Sent.Add("finish " + param.id);
    }

    /// <summary>
    /// A level of -1 leaves the saved level unset.
    /// </summary>
    private static void Start(int level = -1)
    {
        TestHost.Fresh();
        if (level >= 0) PlayerPrefs.SetInt("LEVEL", level);
        Program.Start("Game", new string[0]);
    }

    private static List<string> Run(params string[] commands)
    {
        foreach (string c in commands) Program.Command(c);
        return Program.Screen();
    }

    private static PlayerController Ball => Object.FindObjectOfType<PlayerController>();

    private static int Count(string line) => TestHost.Log.Count(l => l.Contains(line));

    /// <summary>
    /// Three swipes that paint every floor tile of level 1 and so complete it.
    /// </summary>
    private static readonly string[] Level1 = { "swipe right", "swipe down", "swipe left" };

    [Fact]
    public void StartShowsTheSavedLevelInTheMenuWithARandomColourAndStartsTheBanner()
    {
        Start(4);
        Assert.Equal("canvas Canvas: Level: 5  [Play]  [Sound]  SoundOn: 声音 开", Program.Screen()[0]);
        // The ball's colour is one of playerColors.
        Assert.Contains(Ball.playerMeshRenderer.material.color, Ball.playerColors);
        Assert.Equal(1, Count("banner no ads"));
    }

    [Fact]
    public void PlayShowsTheLevelAndASwipeSlidesToTheWallPaintingAndTakingTheGem()
    {
        Start();
        // Added after start but before Play, so the spy sees the level start.
        GsaSpy gsa = TJDK.GO.AddComponent<GsaSpy>();
        List<string> screen = Run("click Play");
        Assert.Equal("canvas Canvas: Level: 关卡 1", screen[0]);
        Assert.Equal(new[] { "start level1" }, gsa.Sent);
        screen = Run("swipe right");
        // After a swipe right the ball (@) rests against the far wall, with the tiles it crossed
        // painted (o). The coin count is 1 because the gem on the path was taken, and no collider
        // on the gem layer remains.
        Assert.Equal(new[] { "board: LEVEL 0  COINS 1", "  #######", "  #oooo@#", "  #####.#", "  #.....#", "  #######" }, screen.Skip(1));
        Assert.DoesNotContain(GameObject.FindObjectsOfType<Collider>(), c => c.gameObject.layer == GameScene.DiamondLayer);
        Assert.Equal("Right", Ball.GetComponent<Animator>().state);
    }

    [Fact]
    public void CompletingSavesTheNextLevelReportsItAndAsksAnAdEverySecondTime()
    {
        Start();
        GsaSpy gsa = TJDK.GO.AddComponent<GsaSpy>();
        Run("click Play", "swipe right", "swipe down");
        Assert.Equal("canvas Canvas: Level: 关卡 1", Program.Screen()[0]);
        // The third swipe completes level 1, and the canvas turns to the completion menu.
        Assert.Equal("canvas Canvas: Level: 1  [Next]  [Home]", Run("swipe left")[0]);
        Assert.Equal(1, PlayerPrefs.GetInt("LEVEL"));
        // No ad after the first completion. The second completion below shows one.
        Assert.Equal(0, Count("TJAds.ShowNormal"));
        Run("click Next", "swipe up", "swipe right", "swipe down", "swipe left");
        Assert.Equal(new[] { "start level1", "finish level1", "start level2", "finish level2" }, gsa.Sent);
        Assert.Equal(1, Count("TJAds.ShowNormal"));
        // Restarting without Fresh keeps the saved progress: index 2 shows "Level: 3".
        Program.Start("Game", new string[0]);
        Assert.Equal("canvas Canvas: Level: 3  [Play]  [Sound]  SoundOn: 声音 开", Program.Screen()[0]);
    }

    [Fact]
    public void NextPlaysTheNextLevelInANewColourAndHomeShowsItInTheMenuWithAnAd()
    {
        Start();
        Run("click Play");
        Run(Level1);
        Color next = new Color(0.1f, 0.2f, 0.3f);
        // With only one colour to pick from, the next level's colour is predictable.
        Ball.playerColors = new[] { next };
        List<string> screen = Run("click Next");
        Assert.Equal("canvas Canvas: Level: 关卡 2", screen[0]);
        // Row 7 shows the ball at the start of the newly loaded level 2.
        Assert.Equal("  #@....#", screen[7]);
        Assert.Equal(next, Ball.playerMeshRenderer.material.color);

        Start();
        Run("click Play");
        Run(Level1);
        screen = Run("click Home");
        Assert.Equal("canvas Canvas: Level: 2  [Play]  [Sound]  SoundOn: 声音 开", screen[0]);
        Assert.Equal("  #@....#", screen[7]);
        // Going home after a completion shows one ad. The menu then shows level 2 and has its
        // board loaded.
        Assert.Equal(1, Count("TJAds.ShowNormal"));
    }

    [Fact]
    public void SoundSwitchesTheVolumeAndARestartKeepsIt()
    {
        Start();
        Assert.Equal("canvas Canvas: Level: 1  [Play]  [Sound]  SoundOff: 声音 关", Run("click Sound")[0]);
        Assert.Equal(0f, SoundManger.Instance.soundAudioSource.volume);
        // The off state is saved as volume 0, which a restart reads back.
        Assert.Equal(0f, PlayerPrefs.GetFloat("SoundVolume", 1));
        Program.Start("Game", new string[0]);
        // After the restart the background source is silent too.
        Assert.Equal(0f, SoundManger.Instance.bgAudioSource.volume);
        Assert.Equal("canvas Canvas: Level: 1  [Play]  [Sound]  SoundOn: 声音 开", Run("click Sound")[0]);
        Assert.Equal(1f, SoundManger.Instance.bgAudioSource.volume);
    }

    [Fact]
    public void EscapeWithoutAnIQuitProviderQuitsThroughTheJavaTools()
    {
        Start();
        // Drains earlier calls so only the escape key's calls are checked.
        AndroidJavaObject.TakeCalls();
        Run("key escape");
        Assert.Contains("com.tjutil.Tools.quitGame()", AndroidJavaObject.TakeCalls().Select(c => c.ToString()));
    }

    /// <summary>Drags from the centre by (dx, dy) pixels over two frames, then lifts.</summary>
    private static void Drag(float dx, float dy)
    {
        // The press starts at the screen centre. The move happens while the button is still held,
        // and the swipe is judged on release.
        Vector3 c = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Input.SetMouse(c, true);
        Engine.Step();
        Input.SetMouse(c + new Vector3(dx, dy, 0), true);
        Engine.Step();
        Input.SetMouse(c + new Vector3(dx, dy, 0), false);
        Engine.RunUntilIdle();
    }

    [Fact]
    public void ASwipeMovesOnlyInTheGamePastAThresholdAlongItsDominantAxis()
    {
        Start();
        Vector3 start = Ball.transform.position;
        // Before Play, even a long drag moves nothing.
        Drag(300, 0);
        Assert.Equal(start, Ball.transform.position);
        Run("click Play");
        Drag(100, 0);
        // A 100-pixel drag is below the threshold.
        Assert.Equal(start, Ball.transform.position);
        Drag(150, -200);
        // The vertical part dominates, so this is a move down. The wall right below the start
        // blocks it.
        Assert.Equal(start, Ball.transform.position);
        Drag(200, -150);
        // The horizontal part dominates, so the ball slides right four tiles to the wall.
        Assert.Equal(start + Vector3.right * 4, Ball.transform.position);
    }

    [Fact]
    public void ASwipeIntoAnAdjacentWallChangesNothingAndTheNextStopsBeforeTheFarWall()
    {
        // Saved index 1 opens level 2.
        Start(1);
        List<string> before = Run("click Play");
        // A swipe into the wall beside the ball leaves the screen exactly as it was.
        Assert.Equal(before, Run("swipe left"));
        List<string> screen = Run("swipe up");
        Assert.Equal(new[] { "  #@*...#", "  #o###.#" }, screen.Skip(3).Take(2));
        Assert.Equal("  #o....#", screen[7]);
    }

    [Fact]
    public void TheLevelIsCompleteOnlyWhenEveryFloorTileHasTheBallsColourWallsAside()
    {
        Start();
        Run("click Play");
        LevelManager manager = Object.FindObjectOfType<LevelManager>();
        Color paint = Ball.playerMeshRenderer.material.color;
        // Floor tiles are ground-layer boxes below y 0.5. Walls on that layer sit above it.
        List<MeshRenderer> floor = Object.FindObjectsOfType<BoxCollider>().Where(b => b.gameObject.layer == GameScene.GroundLayer
            && b.transform.position.y < 0.5f).Select(b => b.GetComponent<MeshRenderer>()).ToList();
        MeshRenderer left = floor.First(r => r.material.color != paint);
        foreach (MeshRenderer r in floor.Where(r => r != left)) r.material.color = paint;
        // One tile still differs from the ball's colour, so the level is not complete.
        Assert.False(manager.CheckIfLevelCompleted());
        left.material.color = paint;
        Assert.True(manager.CheckIfLevelCompleted());
        // The check that finds the level complete also advances the saved level to 1.
        Assert.Equal(1, GameController.LEVEL);
    }

    [Fact]
    public void PastTheLastLevelOneFromIndexTwentyOnIsReplayed()
    {
        // Index 30 lies past the last level.
        Start(30);
        LevelManager manager = Object.FindObjectOfType<LevelManager>();
        // Wall positions on the board, keyed by x and z.
        HashSet<(float, float)> walls = Object.FindObjectsOfType<BoxCollider>().Where(b => b.transform.position.y > 0.5f && b.gameObject.layer == GameScene.GroundLayer)
            .Select(b => (b.transform.position.x, b.transform.position.z)).ToHashSet();
        List<int> matches = Enumerable.Range(0, manager.levels.Length).Where(i =>
        {
            Texture2D t = manager.levels[i];
            HashSet<(float, float)> red = new HashSet<(float, float)>();
            for (int x = 0; x < t.width; x++)
                for (int y = 0; y < t.height; y++)
                    if (t.GetPixel(x, y) == Color.red) red.Add((x - t.width / 2, y - t.height / 2));
            return red.SetEquals(walls);
        }).ToList();
        Assert.Single(matches);
        // Exactly one texture matches the loaded walls, and its index is 20 or above. Beyond the
        // list, a level from index 20 on is replayed while the menu still counts up to 31.
        Assert.InRange(matches[0], 20, manager.levels.Length - 1);
        Assert.Equal("canvas Canvas: Level: 31  [Play]  [Sound]  SoundOn: 声音 开", Program.Screen()[0]);
    }
}
