// Stand-in for the Unity engine (UnityEngine), not the engine itself: the value types, assets,
// input, time, settings store and GUI calls that src/ makes. There is no renderer, sound or device:
// assets are blank placeholders and input is what the host sets for the next frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Supplies the value types, attributes and static services that game code reads, with state
    /// the host drives. Input holds the keys and touches set for the next frame, and BeginFrame
    /// turns the first touch into mouse press and release edges. Time advances only by the steps
    /// the host gives. PlayerPrefs loads lazily from a tab-separated file and writes it back on
    /// Save. Resources hands out registered objects or text files.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // Unity's order: around z, then x, then y.
        public static Quaternion Euler(Vector3 euler)
        {
            return Axis(0, 1, 0, euler.y) * Axis(1, 0, 0, euler.x) * Axis(0, 0, 1, euler.z);
        }
        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
    }

    public enum Space { World, Self }
    public enum KeyCode { A, D, Escape, Home }
    public enum WrapMode { Default, Once, Loop }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
    }

    public class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static Touch[] fingers = new Touch[0];
        static bool wasTouching, mouseDown, mouseUp;

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        // As on a device, the first finger also drives the mouse.
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return fingers.Length; } }
        public static Touch[] touches { get { return fingers; } }

        /// <summary>Host-facing: a key pressed in the next frame.</summary>
        public static void PressKey(KeyCode key) { keys.Add(key); }

        /// <summary>Host-facing: the fingers on the screen in the next frame.</summary>
        public static void SetTouches(params Vector2[] positions)
        {
            fingers = Array.ConvertAll(positions, p => new Touch { position = p });
        }

        internal static void BeginFrame()
        {
            bool touching = fingers.Length > 0;
            mouseDown = touching && !wasTouching;
            mouseUp = !touching && wasTouching;
            if (touching) mousePosition = new Vector3(fingers[0].position.x, fingers[0].position.y);
            wasTouching = touching;
        }

        internal static void EndFrame()
        {
            keys.Clear();
            fingers = new Touch[0];
        }
    }

    public class Screen
    {
        /// <summary>
        /// Always 1280 by 720 here, where Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public class Time
    {
        // Kept in a double, so that a float's rounding does not add up frame by frame.
        static double clock;
        public static float time { get { return (float)clock; } }
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static float realtimeSinceStartup { get; private set; }
        internal static float unscaledDeltaTime { get; private set; }

        /// <summary>
        /// realtimeSinceStartup adds up the host's steps rather than reading a wall clock as Unity
        /// does, so it ignores timeScale and counts only the time the host steps.
        /// </summary>
        internal static void Advance(float seconds)
        {
            unscaledDeltaTime = seconds;
            realtimeSinceStartup += seconds;
            deltaTime = seconds * timeScale;
            clock += deltaTime;
        }

        internal static void Reset()
        {
            clock = 0;
            deltaTime = realtimeSinceStartup = unscaledDeltaTime = 0;
            timeScale = 1;
        }
    }

    public class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
    }

    public class Debug
    {
        /// <summary>
        /// Writes to standard error instead of Unity's console and log file.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CarRacing");

        /// <summary>Where PlayerPrefs are kept; the host or a test may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { return dataPath; }
            set { dataPath = value; PlayerPrefs.Forget(); }
        }

        public static void LoadLevel(string name) { Engine.LoadLevel(name); }

        // Like a player closing, this writes the PlayerPrefs out.
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    public class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        /// <summary>Host-facing: an asset (a prefab, a placeholder) that Load hands out under this path.</summary>
        public static void Register(string path, Object asset) { registered[path] = asset; }

        internal static void Clear() { registered.Clear(); }

        /// <summary>
        /// Registered objects win. Otherwise a .txt file, then a .json file, under Resources beside
        /// the program comes back as a TextAsset named after the last path part, where Unity loads
        /// assets built into the player.
        /// </summary>
        public static Object Load(string path)
        {
            if (registered.TryGetValue(path, out Object asset)) return asset;
            foreach (string extension in new[] { ".txt", ".json" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        // Nothing is held in memory beyond the managed objects, so there is nothing to free.
        public static void UnloadAsset(Object assetToUnload) { }
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Kept in memory, read from and written by Save to a file under Application.persistentDataPath.</summary>
    public class PlayerPrefs
    {
        static Dictionary<string, object> store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Store
        {
            get
            {
                if (store == null)
                {
                    store = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] part = line.Split('\t');
                            string text = Uri.UnescapeDataString(part[2]);
                            store[Uri.UnescapeDataString(part[1])] = part[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                                : part[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                        }
                }
                return store;
            }
        }

        internal static void Forget() { store = null; }

        static T Get<T>(string key, T defaultValue) { return Store.TryGetValue(key, out object v) && v is T found ? found : defaultValue; }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Store[key] = value; }
        public static void SetFloat(string key, float value) { Store[key] = value; }
        public static void SetString(string key, string value) { Store[key] = value; }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Store)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string text = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(type + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(text));
            }
            File.WriteAllLines(FilePath, lines);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Sprite : Object { }
    public class Texture : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color color) { colors[name] = color; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
    }

    public class AnimationState
    {
        public float normalizedTime { get; set; }
        public float length { get; internal set; }
        public WrapMode wrapMode { get; set; }
    }

    /// <summary>Clips with their lengths; there is no model to pose, so playing and sampling keep only the clip's state.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();

        /// <summary>Host-facing: a named clip of the given length in seconds.</summary>
        public void AddClip(string clipName, float length) { clips[clipName] = new AnimationState { length = length }; }

        public AnimationState this[string clipName] { get { return clips.TryGetValue(clipName, out AnimationState s) ? s : null; } }
        /// <summary>
        /// An unknown clip throws here, where Unity's Play returns false; a known clip only rewinds
        /// to 0 and nothing plays.
        /// </summary>
        public void Play(string clipName) { clips[clipName].normalizedTime = 0; }
        public void Sample() { }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider { }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public int fontSize { get; set; }
    }

    public class GUI
    {
        /// <summary>
        /// Draws nothing: the text is appended to Engine.GuiLabels, and the position and style are
        /// ignored.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Engine.GuiLabels.Add(text); }
    }
}

namespace UnityEngine.UI
{
    // Two src files import this namespace and use nothing from it.
    internal static class Empty { }
}
