// A stand-in for the Unity engine: Time, Input, Screen, Application, Debug, PlayerPrefs (kept in a
// file), Resources (files of src/Resources and registered assets) and the small static helpers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * scale;
            time += deltaTime;
        }
        internal static void Reset() { scale = 1; time = deltaTime = unscaledTime = unscaledDeltaTime = 0; frameCount = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306
    }

    public static class Input
    {
        static bool mouse, mousePrev;
        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysPrev = new HashSet<KeyCode>(), once = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>
        /// Only button 0 is simulated, so buttons 1 and 2 always read as released here, while Unity
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouse; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !mousePrev; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !mouse && mousePrev; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keysPrev.Contains(key); }

        /// <summary>Stand-in only: the left mouse button at a screen position, held until changed.</summary>
        public static void SetMouse(Vector2 position, bool pressed) { mousePosition = position; mouse = pressed; }
        /// <summary>Stand-in only: a key held down; with once, released after the next frame.</summary>
        public static void SetKey(KeyCode key, bool down, bool onlyNextFrame = false)
        {
            if (down) keys.Add(key); else keys.Remove(key);
            if (down && onlyNextFrame) once.Add(key);
        }

        internal static void EndFrame()
        {
            mousePrev = mouse;
            keysPrev = new HashSet<KeyCode>(keys);
            foreach (var k in once) keys.Remove(k);
            once.Clear();
        }
        internal static void Reset() { mouse = mousePrev = false; keys.Clear(); keysPrev.Clear(); once.Clear(); mousePosition = Vector3.zero; touches = new Touch[0]; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size here is a settable value starting at 1600 by 900, while in Unity width
        /// and height are read-only and follow the window.
        /// </summary>
        public static int width { get; set; } = 1600;
        public static int height { get; set; } = 900;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian,
        Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish,
        Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static SystemLanguage systemLanguage { get; set; } = MachineLanguage();
        /// <summary>
        /// Only records the URL and logs it, while Unity opens it with the system's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { StandIn.OpenedURL = url; Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Only sets QuitRequested and logs, while Unity closes the player.
        /// </summary>
        public static void Quit() { StandIn.QuitRequested = true; Debug.Log("Application.Quit"); }
        public static void LoadLevel(string name) { StandIn.RequestScene(name); }

        /// <summary>The device's language, as Unity reads it: here the machine's UI culture (LANG); the invariant one is English.</summary>
        internal static SystemLanguage MachineLanguage()
        {
            var culture = System.Globalization.CultureInfo.CurrentUICulture;
            if (culture.TwoLetterISOLanguageName == "zh")
                return culture.Name == "zh-TW" || culture.Name == "zh-HK" ? SystemLanguage.ChineseTraditional
                    : culture.Name == "zh-CN" ? SystemLanguage.ChineseSimplified : SystemLanguage.Chinese;
            if (culture.Equals(System.Globalization.CultureInfo.InvariantCulture)) return SystemLanguage.English;
            string name = new System.Globalization.CultureInfo(culture.TwoLetterISOLanguageName).EnglishName;
            return Enum.TryParse(name, out SystemLanguage language) ? language : SystemLanguage.Unknown;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { StandIn.Log(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Errors go to the same Log as plain messages, with no error level as Unity's console
        /// gives them.
        /// </summary>
        public static void LogError(object message) { Log(message); }
    }

    /// <summary>Kept as a text file in Folder (one key and value per line, escaped).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        public static string Folder = AppContext.BaseDirectory;
        static string FilePath { get { return Path.Combine(Folder, "PlayerPrefs.txt"); } }

        internal static void Reload()
        {
            values = new Dictionary<string, string>();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
            }
        }
        static Dictionary<string, string> Values { get { if (values == null) Reload(); return values; } }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Changes stay in memory until Save, while Unity also writes them out when the application
        /// quits, which Quit here does not.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".xml", ".csv", ".json", ".bytes" };
        static readonly string[] imageExtensions = { ".png", ".jpg" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            Object asset;
            if (StandIn.resources.TryGetValue(path, out asset)) return Fit(asset, type);
            string file = Path.Combine(StandIn.ResourcesFolder, path);
            foreach (var ext in textExtensions.Concat(imageExtensions))
                if (File.Exists(file + ext)) return Fit(FromFile(file + ext), type);
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type type)
        {
            string prefix = path.TrimEnd('/');
            var result = new List<Object>();
            foreach (var pair in StandIn.resources.OrderBy(p => p.Key, StringComparer.Ordinal))
                if ((pair.Key == prefix || pair.Key.StartsWith(prefix + "/")) && Fit(pair.Value, type) != null) result.Add(Fit(pair.Value, type));
            string dir = Path.Combine(StandIn.ResourcesFolder, prefix);
            if (Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                {
                    var o = Fit(FromFile(f), type);
                    if (o != null) result.Add(o);
                }
            return result.ToArray();
        }

        static Object FromFile(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            if (imageExtensions.Contains(Path.GetExtension(file))) return new Sprite { name = name };
            return new TextAsset(File.ReadAllText(file)) { name = name };
        }

        static Object Fit(Object asset, Type type)
        {
            if (type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            if (asset is Sprite s && type == typeof(Texture2D)) return s.texture;
            return null;
        }

        /// <summary>
        /// Does nothing here and returns nothing, while Unity unloads unreferenced assets and
        /// returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor { get; set; }
    }

    public static class RectTransformUtility
    {
        /// <summary>Screen-space overlay UI: world coordinates are screen pixels.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            // Ignores cam and the rect's rotation, while Unity projects the point through a given
            // camera and tests it against the rotated rect.
            Vector3 p = rect.position, s = rect.lossyScale;
            Rect r = rect.rect;
            float x0 = p.x + r.x * s.x, y0 = p.y + r.y * s.y;
            return screenPoint.x >= x0 && screenPoint.x <= x0 + r.width * s.x && screenPoint.y >= y0 && screenPoint.y <= y0 + r.height * s.y;
        }
    }
}
