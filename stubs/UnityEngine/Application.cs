// Stand-in for Unity's Application, Screen, SystemInfo, Debug, Input and PlayerPrefs. The host sets the
// platform (default Android) and the screen; PlayerPrefs are kept in a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Game");

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static bool isPlaying => true;

        public static string version { get; set; } = "1.0";

        public static string productName { get; set; } = "Game";

        public static string identifier { get; set; } = "com.studio.game";

        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // Quit only logs and raises Engine.QuitRequested, which ends the host's frame loops;
            // unlike Unity, the program itself keeps running.
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            // OpenURL only logs the address in this stub, unlike Unity, which hands it to the
            // system to open.
            Debug.Log("Application.OpenURL " + url);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is whatever the host sets, 1080 by 1920 unless changed, unlike Unity,
        /// where these are read from the device and cannot be set.
        /// </summary>
        public static int width { get; set; } = 1080;

        public static int height { get; set; } = 1920;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } =
            Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public static class Debug
    {
        /// <summary>Where the lines go; the player prints them to standard output.</summary>
        public static Action<string> Output = Console.WriteLine;

        public static void Log(object message) => Output?.Invoke(message?.ToString() ?? "Null");
        /// <summary>
        /// Warnings and errors go out as plain lines with a text prefix, unlike Unity, which logs
        /// them under their own log type.
        /// </summary>
        public static void LogWarning(object message) => Log("Warning: " + message);
        public static void LogError(object message) => Log("Error: " + message);
        public static void LogException(Exception e) => Log("Exception: " + e);
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static bool mouse, mouseWas, mouseNext;
        private static Vector3 mouseNextPosition;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>Host: the pointer is at this screen position, pressed or not, from the next frame on.</summary>
        public static void SetMouse(Vector3 position, bool pressed)
        {
            mouseNextPosition = position;
            mouseNext = pressed;
        }

        /// <summary>Host: the key goes down in the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            queued.Add(key);
        }

        internal static void BeginFrame()
        {
            mouseWas = mouse;
            mouse = mouseNext;
            mousePosition = mouseNextPosition;
            down.Clear();
            down.UnionWith(queued);
            queued.Clear();
        }

        internal static void Reset()
        {
            queued.Clear();
            down.Clear();
            mouse = mouseWas = mouseNext = false;
        }

        /// <summary>
        /// Only button 0 is ever reported here; buttons 1 and 2 always read as up, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouse && !mouseWas;
        public static bool GetMouseButton(int button) => button == 0 && mouse;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        /// <summary>Reads the saved file anew: what a restart of the program sees.</summary>
        internal static void Load()
        {
            values = new Dictionary<string, string>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int i = line.IndexOf('=');
                if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            // Every Set writes the whole file at once, unlike Unity, which keeps changes in memory
            // until Save or quit.
            Save();
        }

        private static T Get<T>(string key, T defaultValue, Func<string, T> parse)
        {
            return Values.TryGetValue(key, out string v) ? parse(v) : defaultValue;
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue, v => int.TryParse(v, out int i) ? i : defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) =>
            Get(key, defaultValue, v => float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue, v => v);
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public enum RuntimeInitializeLoadType
    {
        AfterSceneLoad = 0,
        BeforeSceneLoad = 1
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeLoadType loadType { get; }

        public RuntimeInitializeOnLoadMethodAttribute() : this(RuntimeInitializeLoadType.AfterSceneLoad)
        {
        }

        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType)
        {
            this.loadType = loadType;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
