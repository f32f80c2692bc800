// Stand-in for Unity's immediate-mode GUI (GUILayout, GUIStyle). Nothing is drawn: each OnGUI pass
// records the labels and buttons it lays out, and Button returns true once for a click the host queued
// on that label.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUILayout
    {
        private static readonly HashSet<string> clicks = new HashSet<string>();
        private static List<string> drawing = new List<string>();
        private static int queued;

        /// <summary>What the last OnGUI pass laid out: buttons as [label], labels as their text.</summary>
        public static List<string> Drawn { get; private set; } = new List<string>();

        /// <summary>Host: a tap on the button of that label, taken by the next OnGUI pass.</summary>
        public static void Click(string label)
        {
            clicks.Add(label);
        }

        internal static void BeginPass()
        {
            queued = clicks.Count;
            drawing = new List<string>();
        }

        /// <summary>True when the pass took a click: as in Unity, the click's event pass is followed by a repaint pass.</summary>
        internal static bool EndPass()
        {
            Drawn = drawing;
            bool taken = clicks.Count < queued;
            clicks.Clear();
            return taken;
        }

        internal static void Reset()
        {
            clicks.Clear();
            Drawn = new List<string>();
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            drawing.Add("[" + text + "]");
            return clicks.Remove(text);
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            drawing.Add(text);
        }

        public static void Space(float pixels)
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        public static GUILayoutOption Width(float width) => new GUILayoutOption();

        public static GUILayoutOption Height(float height) => new GUILayoutOption();
    }

    public sealed class GUILayoutOption
    {
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }

        public bool wordWrap { get; set; }

        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host builds the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }
    }
}
