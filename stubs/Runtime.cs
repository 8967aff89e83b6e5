// Stand-in for Unity's runtime services (UnityEngine, UnityEngine.SceneManagement): Time, Input,
// Application, PlayerPrefs (kept in a file the host names), Debug, WWW (a real HTTP GET), scene
// loading, and audio, animator, physics and material types kept as state. Written for this project;
// not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None, Escape, C, D, I, R }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer, WindowsPlayer, LinuxPlayer }
    public enum SystemLanguage { English, Chinese, ChineseSimplified, ChineseTraditional, Korean, Russian }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// Always Android in this stub, whereas Unity reports the platform the player actually runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage => Host.language;
        public static NetworkReachability internetReachability => Host.reachability;
        public static void Quit() { Host.quit = true; }
        /// <summary>
        /// This stub only records the address for the host, whereas Unity hands it to the system to
        /// open.
        /// </summary>
        public static void OpenURL(string url) { Host.Record("opened " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        /// <summary>Host-facing: the file the values are kept in, read at once.</summary>
        internal static void Use(string path)
        {
            file = path;
            values = path != null && File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1]))
                : new Dictionary<string, string>();
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;
        /// <summary>
        /// This stub rewrites the whole file on every set, and DeleteKey does the same. Unity keeps
        /// changes in memory until Save or a normal quit.
        /// </summary>
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Record("log " + message);
        public static void LogWarning(object message) => Host.Record("warning " + message);
        public static void LogError(object message) { Host.errors.Add(message.ToString()); Host.Record("error " + message); }
        public static void LogException(Exception e) => LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
    }

    /// <summary>A real HTTP GET, done when the answer (or its error) is in.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone { get; private set; }

        /// <summary>
        /// This stub blocks until the answer or the error is in, so isDone is already true when the
        /// constructor returns. Unity's WWW starts the request and completes over later frames.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
            isDone = true;
        }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play()
        {
            isPlaying = true;
            Host.lastSound = clip != null ? clip.name : name;
        }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour, IEngineCopy
    {
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string lastTrigger { get; private set; }
        public void SetTrigger(string trigger) { lastTrigger = trigger; }
        public void SetBool(string key, bool value) { bools[key] = value; }
        public bool GetBool(string key) => bools.TryGetValue(key, out var v) && v;
        void IEngineCopy.AfterCopy() { bools = new Dictionary<string, bool>(bools); }
        /// <summary>Host-facing: the state as text.</summary>
        public string State => $"trigger {lastTrigger ?? "-"}" + string.Concat(bools.Select(b => $", {b.Key} {b.Value}"));
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetTexture(string property, Texture texture) { textures[property] = texture; }
        public Texture GetTexture(string property) => textures.TryGetValue(property, out var t) ? t : null;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static Scene active;
        static int? pending;

        public static Scene GetActiveScene() => active;
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string name) { pending = scenes.FindIndex(s => s.name == name); }
        public static void LoadScene(int buildIndex) { pending = buildIndex; }

        internal static void LoadPending()
        {
            if (pending is int index)
            {
                pending = null;
                Load(index);
            }
        }

        /// <summary>Destroys what DontDestroyOnLoad did not keep, then runs the scene's builder.</summary>
        internal static void Load(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene " + index + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in Engine.objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) Object.Destroy(go);
            Engine.EndOfFrame();
            active = new Scene { name = scenes[index].name, buildIndex = index };
            Engine.Build(scenes[index].build);
        }
    }
}
