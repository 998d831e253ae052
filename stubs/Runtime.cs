// Stand-in for Unity's runtime services: Resources, Input, Camera, PlayerPrefs (kept in a file the
// host names), Debug, Application, and the asset and renderer types the scripts touch.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>A registered prefab (or its component of the type), a TextAsset from Resources/&lt;path&gt;.csv,
        /// or a blank Sprite or AudioClip named after the path.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (prefabs.TryGetValue(path, out var prefab))
                return systemTypeInstance == typeof(GameObject) ? prefab : prefab.GetComponent(systemTypeInstance);
            if (systemTypeInstance == typeof(TextAsset))
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".csv");
                return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
            }
            // Any path gives a new blank Sprite or AudioClip here, unlike Unity, which returns
            // null when no such asset exists.
            if (systemTypeInstance == typeof(Sprite)) return new Sprite { name = path };
            if (systemTypeInstance == typeof(AudioClip)) return new AudioClip { name = path };
            return null;
        }
    }

    public class TextAsset : Object
    {
        public string text;
        public override string ToString() { return text; }
    }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public static class Input
    {
        static bool pressPending, releasePending, down, held, up;
        static Vector3 point;

        /// <summary>The host presses the mouse at a world point; the next frame sees it.</summary>
        public static void Press(float x, float y) { point = new Vector3(x, y, 0); pressPending = true; }
        public static void Release() { releasePending = true; }

        public static Vector3 mousePosition { get { return point; } }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        internal static void DispatchMouse()
        {
            if (pressPending) { pressPending = false; down = held = true; }
            else if (releasePending) { releasePending = false; held = false; up = true; }
            // Unity sends OnMouseOver on every frame the pointer is over a collider, and also
            // sends OnMouseUp and OnMouseDrag. Here messages go only on frames with the button
            // down, held or just released. OnMouseUp and OnMouseDrag are never sent, and any
            // object within 0.5 of the point is hit without a collider.
            if (!down && !held && !up) return;
            var hit = Engine.sceneObjects.Where(g => g.activeInHierarchy && Vector3.Distance(new Vector3(g.transform.position.x, g.transform.position.y, 0), point) < 0.5f)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
            foreach (var mb in hit)
            {
                if (down) Invoke(mb, "OnMouseDown");
                Invoke(mb, "OnMouseOver");
            }
        }
        static void Invoke(MonoBehaviour mb, string method)
        {
            var m = mb.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (m != null) Engine.Guard(() => m.Invoke(mb, null));
        }
        internal static void EndFrame() { down = false; up = false; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Gives any Camera found, unlike Unity, which gives the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        /// <summary>Screen x,y are world x,y; z is the depth from the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x, position.y, position.z + transform.position.z); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>The file the values live in; set by the host, read at once and written on each set.</summary>
        public static string filePath
        {
            get { return file; }
            set
            {
                file = value;
                values.Clear();
                if (!File.Exists(file)) return;
                foreach (var line in File.ReadAllLines(file))
                {
                    var p = line.Split('\t');
                    if (p.Length < 3) continue;
                    values[p[0]] = p[1] == "int" ? int.Parse(p[2]) : p[1] == "float" ? float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : (object)p[2];
                }
            }
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file == null) return;
            File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t"
                + (v.Value is float f ? f.ToString(System.Globalization.CultureInfo.InvariantCulture) : v.Value)));
        }
        static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out var v) && v is T t ? t : defaultValue; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key) { return Get(key, ""); }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public static class Debug
    {
        /// <summary>What was logged as an error, for a test to assert none.</summary>
        public static List<string> errors = new List<string>();
        public static void Log(object message) { Console.WriteLine("log: " + message); }
        public static void LogError(object message) { errors.Add(message.ToString()); Console.WriteLine("error: " + message); }
        public static void LogException(Exception exception) { LogError(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace); }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }
    public enum SystemLanguage { ChineseSimplified, English, French }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer here, whatever the host runs on, unlike Unity.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static void Quit() { Engine.quit = true; }
    }

    public class Canvas : Behaviour { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
    }

    public class ParticleSystem : Component
    {
        public float startRotation;
        public Color startColor = Color.white;
        public bool loop = true;
        /// <summary>
        /// Play does nothing here, where Unity starts the system emitting.
        /// </summary>
        public void Play() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public void Play() { }
    }
}
