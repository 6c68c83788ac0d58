// Stand-in for Unity's value types and engine services (Vector3, Quaternion, Color, Mathf,
// Random, Time, Debug, PlayerPrefs, Input, Application, RemoteSettings) and the small components
// the game's scripts touch (audio, animator, colliders, camera, sprite): plain, not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    /// <summary>A rotation kept as Euler angles in degrees.</summary>
    public struct Quaternion
    {
        internal Vector3 euler;

        public Vector3 eulerAngles => euler;

        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
        internal static Quaternion Euler(Vector3 euler) => new Quaternion { euler = euler };
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Random
    {
        internal static System.Random generator = new System.Random();

        /// <summary>A float between min and max.</summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) => min < max ? generator.Next(min, max) : min;
    }

    public static class Time
    {
        public static float deltaTime => EngineHost.FrameTime;
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Print("log: " + message);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.keys.Contains(key);
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability =>
            EngineHost.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static void OpenURL(string url) => EngineHost.Print("url: " + url);

        public static void Quit()
        {
            EngineHost.QuitCalled = true;
            EngineHost.Print("quit");
        }
    }

    /// <summary>Answers the value the host set for a key, else the default.</summary>
    public static class RemoteSettings
    {
        public static bool GetBool(string key, bool defaultValue = false) => EngineHost.remote.TryGetValue(key, out object v) ? (bool)v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => EngineHost.remote.TryGetValue(key, out object v) ? (int)v : defaultValue;
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class Animator : Behaviour
    {
        internal string state;

        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }

    public class Collider : Behaviour { }

    public class SphereCollider : Collider { }

    public class BoxCollider : Collider { }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    /// <summary>A blank placeholder: the art is not part of the scripts.</summary>
    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public float fillAmount = 1;

        /// <summary>Blank placeholder sprites have no size of their own, so there is nothing to fit.</summary>
        public void SetNativeSize() { }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The load happens at the end of the current frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => EngineHost.pendingScene = sceneBuildIndex;
        public static void LoadScene(string sceneName) => EngineHost.pendingScene = sceneName;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
}
