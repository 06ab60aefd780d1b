// Stand-in for Unity 4's static services: Time, Debug, Screen, Application, Input, PlayerPrefs and WWW.
// Written for this project from the game's calls; not Unity's code. Members marked "host" are not
// Unity API: the host (the example or a test) sets them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, WindowsEditor, OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }
    public enum KeyCode { None, Escape, Space, A, D, E, Q, S, W }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; }
        public static float timeScale { get; set; }
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        static Time() { Reset(); }
        internal static void Reset()
        {
            time = 0; deltaTime = 0; frameCount = 0; realtimeSinceStartup = 0;
            fixedDeltaTime = 0.02f; timeScale = 1;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Add("Log: " + message); }
        public static void LogWarning(object message) { EngineHost.Add("Warning: " + message); }
        public static void LogError(object message) { EngineHost.Add("Error: " + message); }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        // host: the screen's size, 640x960 unless the host sets another.
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 960;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android; // host: settable
        public static int targetFrameRate { get; set; }
        // host: what the game asked of the system, recorded instead of done.
        public static bool quitRequested { get; internal set; }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        // As Unity does on quitting, the preferences are written.
        public static void Quit() { quitRequested = true; PlayerPrefs.Save(); }
    }

    public struct Touch
    {
        TouchPhase touchPhase;
        Vector2 delta;
        // host: a touch for the next frame.
        public Touch(TouchPhase phase, Vector2 deltaPosition) { touchPhase = phase; delta = deltaPosition; }
        public TouchPhase phase { get { return touchPhase; } }
        public Vector2 deltaPosition { get { return delta; } }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Touch[] current = new Touch[0];

        public static Vector3 acceleration { get; internal set; }
        public static Touch[] touches { get { return current; } internal set { current = value ?? new Touch[0]; } }
        public static int touchCount { get { return current.Length; } }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        internal static void Press(KeyCode key) { pending.Add(key); }
        // A key pressed by the host is down for the next frame and up on the one after; touches last one frame.
        internal static void BeginFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            down.UnionWith(pending);
            pending.Clear();
        }
        internal static void EndFrame() { current = new Touch[0]; }
        internal static void Reset()
        {
            pending.Clear(); down.Clear(); up.Clear();
            current = new Touch[0];
            acceleration = Vector3.zero;
        }
    }

    // Kept in memory; Save() writes them to the file named by the environment variable GAME_PREFS_FILE,
    // which is read back at start. Without the setting nothing is written.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                string file = Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save()
        {
            string file = Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
            if (string.IsNullOrEmpty(file)) return;
            File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
        }
        // host: forget what is in memory, so that the next read comes from the file, as at a new start.
        public static void Reload() { values = null; }
    }

    // No request leaves this machine: the environment variable GAME_WWW_ADDRESS names a local HTTP
    // address (e.g. http://127.0.0.1:8080) to which each request is sent, for real, with the path of the
    // address asked for. Without the setting the request fails at once, as with no network. The request
    // is made when the object is made, so that runs repeat whatever the machine's speed.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string failure;

        public WWW(string url)
        {
            Uri asked = new Uri(url), target;
            string local = Environment.GetEnvironmentVariable("GAME_WWW_ADDRESS");
            if (string.IsNullOrEmpty(local) || !Uri.TryCreate(local, UriKind.Absolute, out target) || !target.IsLoopback)
            {
                failure = "Could not resolve host: " + asked.Host;
                return;
            }
            try
            {
                using (HttpResponseMessage response = client.GetAsync(new Uri(target, asked.PathAndQuery)).GetAwaiter().GetResult())
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { failure = e.GetBaseException().Message; }
        }

        public bool isDone { get { return true; } }
        public string error { get { return failure; } }
    }
}
