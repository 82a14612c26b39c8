// Plain stand-in for the Unity engine's value types and services, not the engine: vectors, math,
// random, time, input, the debug log, box trigger colliders, audio, animator, quality settings,
// the application, PlayerPrefs (a key=value text file) and the leaderboard service behind Social.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>The rotation by z degrees about z, then x about x, then y about y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double hx = x * Math.PI / 360, hy = y * Math.PI / 360, hz = z * Math.PI / 360;
            double cx = Math.Cos(hx), sx = Math.Sin(hx), cy = Math.Cos(hy), sy = Math.Sin(hy), cz = Math.Cos(hz), sz = Math.Sin(hz);
            return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
                (float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int Max(int a, int b) => Math.Max(a, b);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>
        /// The max is never returned here, as NextDouble stays below 1, unlike Unity's float Range,
        /// whose max is inclusive.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly Engine.step seconds, unlike Unity, where deltaTime is the
        /// measured time of the last frame.
        /// </summary>
        public static float deltaTime => Engine.step;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public enum KeyCode { None, Escape, Home, Menu }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// True only for keys given to Engine.Press since the last frame ended, as Frame clears
        /// them; no device is read.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public class Rigidbody : Component { }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r && r) return r;
                return null;
            }
        }
        /// <summary>
        /// Only box-against-box overlaps are detected here; any other collider shape never
        /// triggers, unlike Unity.
        /// </summary>
        internal virtual bool Overlaps(Collider other) => false;
    }

    /// <summary>An axis-aligned box round its object's position; rotation and scale are ignored.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override bool Overlaps(Collider other)
        {
            if (!(other is BoxCollider b)) return false;
            Vector3 d = (transform.position + center) - (b.transform.position + b.center);
            return Math.Abs(d.x) < (size.x + b.size.x) / 2 && Math.Abs(d.y) < (size.y + b.size.y) / 2 && Math.Abs(d.z) < (size.z + b.size.z) / 2;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        /// <summary>
        /// Plays nothing and creates no object, unlike Unity, which spawns a temporary AudioSource
        /// for the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { }
    }

    /// <summary>
    /// Plays no clip: the host names the animation events that each trigger's clip fires, methods
    /// called on the behaviours of the animator's object when the trigger is set.
    /// </summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, string[]> events = new Dictionary<string, string[]>();
        public string lastTrigger;

        public void SetTrigger(string name)
        {
            if (!enabled) return;
            lastTrigger = name;
            if (!events.TryGetValue(name, out string[] calls)) return;
            foreach (string call in calls)
                foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToArray())
                    Engine.Send(b, call);
        }
    }

    public static class QualitySettings
    {
        public static int antiAliasing, vSyncCount, level;
        /// <summary>
        /// Only stores the index: no setting changes and applyExpensiveChanges is ignored, unlike
        /// Unity.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;
    }

    public enum SystemLanguage { English, Russian, French, German, Chinese, Unknown }

    public static class Application
    {
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
            {
                "en" => SystemLanguage.English,
                "ru" => SystemLanguage.Russian,
                "fr" => SystemLanguage.French,
                "de" => SystemLanguage.German,
                "zh" => SystemLanguage.Chinese,
                _ => SystemLanguage.Unknown,
            };

        /// <summary>OnApplicationQuit for every behaviour that has had its Awake, then the saved prefs; the host's loop ends.</summary>
        public static void Quit() => Engine.Quit();
    }

    /// <summary>Saved in PlayerPrefs.txt in the working directory, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> prefs = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            prefs.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            prefs.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void DeleteAll() => prefs.Clear();
        public static void Save() => File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>The leaderboard service's plain stand-in: keeps each board's best score and says so.</summary>
    public static class Social
    {
        public static readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            // Any score is accepted and the callback gets true at once; no service is contacted.
            best[board] = Math.Max(score, best.TryGetValue(board, out long b) ? b : 0);
            Console.WriteLine($"Leaderboard {board}: score {score} reported, best {best[board]}");
            callback(true);
        }
    }
}
