// Stand-in for Unity's (UnityEngine) services: time, input, application, player prefs, logging,
// resources, audio, rigid bodies and the Android bridge. Plain: only the members the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum Space { World }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// A fixed step of timeScale/60, unlike Unity, which measures the real time of the last
        /// frame.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
        public static float time => (float)Engine.time;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        internal static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
        internal static void Release(KeyCode key) => held.Remove(key);
        internal static void EndFrame() => down.Clear();
        internal static void Clear() { held.Clear(); down.Clear(); }
    }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer here, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string loadedLevelName => Engine.Scene;
        public static void LoadLevel(string name) => Engine.RequestLoad(name);
        public static void OpenURL(string url) => Engine.Log("open " + url);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log("log " + message);
        public static void LogError(object message) => Engine.Log("error " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.Resource(path);
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Stays true until Stop is called, unlike Unity, which clears it when the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Log("sound " + gameObject.name);
        }

        public void Stop() => isPlaying = false;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1f;
        public Vector2 velocity;
        /// <summary>
        /// Forces and torque are ignored here, unlike Unity, which applies them to the body.
        /// </summary>
        public void AddForce(Vector2 force) { }
        public void AddTorque(float torque) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className) => Engine.Log("android " + className);
        public void Call(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => default;
        public T GetStatic<T>(string fieldName) => default;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
