// Stand-in for Unity's static services (Application, Debug, PlayerPrefs, Time, Screen, Input, Physics, Mathf, Random), value types and plain-state components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum KeyCode { None = 0, Escape = 27 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static RuntimePlatform platform { get { return Host.platform; } }
        public static string persistentDataPath { get { return Host.persistentDataPath; } }
        public static string dataPath { get { return Host.dataPath; } }
        public static string streamingAssetsPath { get { return Host.streamingAssetsPath; } }
        /// <summary>
        /// Always reports a local-network connection in this stub, unlike Unity, which reports the
        /// device's real reachability.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Only records the URL in Host.openedUrls and logs it, unlike Unity, which opens it in the
        /// system browser.
        /// </summary>
        public static void OpenURL(string url) { Host.openedUrls.Add(url); Debug.Log("OpenURL " + url); }
        public static void Quit() { Host.quitRequested = true; }
        public static void LoadLevel(int index) { Host.levelToLoad = index; }
        public static void RegisterLogCallback(LogCallback handler) { Host.logCallback = handler; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write(message + "", message + "", "", LogType.Log); }
        public static void LogWarning(object message) { Host.Write("Warning: " + message, message + "", "", LogType.Warning); }
        public static void LogError(object message) { Host.Write("Error: " + message, message + "", "", LogType.Error); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> strings;
        static Dictionary<string, int> ints;
        static string loadedFrom;
        class Store { public Dictionary<string, string> s { get; set; } public Dictionary<string, int> i { get; set; } }

        static string FilePath { get { return Host.persistentDataPath == null ? null : Path.Combine(Host.persistentDataPath, "PlayerPrefs.json"); } }
        internal static void Drop() { strings = null; }

        static void Load()
        {
            if (strings != null && loadedFrom == FilePath) return;
            loadedFrom = FilePath;
            var st = loadedFrom != null && File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) : null;
            strings = st?.s ?? new Dictionary<string, string>();
            ints = st?.i ?? new Dictionary<string, int>();
        }

        /// <summary>
        /// Every Set rewrites the whole store as JSON in persistentDataPath at once, unlike Unity,
        /// which writes on quit or Save; with no persistentDataPath set, values stay in memory
        /// only.
        /// </summary>
        static void Save()
        {
            if (loadedFrom == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(new Store { s = strings, i = ints }));
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { Load(); return strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Load(); ints.Remove(key); strings[key] = value; Save(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { Load(); return ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Load(); strings.Remove(key); ints[key] = value; Save(); }
    }

    public static class Time
    {
        public static float time { get { return (float)Host.time; } }
        /// <summary>
        /// Each frame counts as a fixed 0.05 seconds (Host.step) times timeScale, whatever the
        /// frame really took, unlike Unity, which measures real time; realtimeSinceStartup likewise
        /// counts steps and reads 1.0 after 20 frames.
        /// </summary>
        public static float deltaTime { get { return (float)(Host.step * timeScale); } }
        public static float realtimeSinceStartup { get { return (float)Host.unscaled; } }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; }
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Input
    {
        /// <summary>
        /// Always zero in this stub; Unity gives the pointer's screen position.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        /// <summary>
        /// Keys come only from Host.keysDown, which each Frame moves here and then clears, so a
        /// queued key reads as down for that one frame only; Unity reads the real keyboard.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return Host.keysThisFrame.Contains(key); }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit { public Collider collider { get; internal set; } }

    public static class Physics
    {
        /// <summary>
        /// Never hits in this stub, unlike Unity, which tests the ray against the scene's
        /// colliders.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so each run and each Host.Reset repeat one sequence, unlike Unity, which
        /// seeds differently at each start.
        /// </summary>
        static System.Random rng = new System.Random(0);
        internal static void Reseed() { rng = new System.Random(0); }
        public static float value { get { return (float)rng.NextDouble(); } }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).x * (a - b).x + (a - b).y * (a - b).y + (a - b).z * (a - b).z < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
    }

    // Holds the Euler angles it was made from: rotations are plain values here.
    public struct Quaternion
    {
        internal Vector3 e;
        public static Quaternion identity { get { return default(Quaternion); } }
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { e = new Vector3(x, y, z) }; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal Host.Routine routine; }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public class Texture : Object { }
    public class Texture2D : Texture { internal Texture2D() { } }
    public class Material : Object { public int renderQueue { get; set; } }
    public sealed class AudioClip : Object { public float length { get; internal set; } }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public void Play() { }
    }

    public class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        /// <summary>
        /// Takes the first enabled camera on an active object with no tag check, unlike Unity,
        /// which looks for the camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { foreach (var g in Host.objects) if (g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c; return null; } }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
    }

    public class Renderer : Component { public Material[] materials { get; set; } = { new Material() }; }
    public class ParticleRenderer : Renderer { }
    public class ParticleSystem : Component { }
    public class Collider : Component { public bool enabled { get; set; } = true; }
    public class BoxCollider : Collider { }
}
