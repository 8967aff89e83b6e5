// Not Unity's API: the host-facing side of the engine stand-in. The example and the tests use it to
// do the engine's part: register the scenes' builders, run frames, set keys and the pointer, send
// the physics engine's trigger messages and OnApplicationFocus, and read what services recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static SystemLanguage language = SystemLanguage.English;
        internal static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        internal static readonly List<string> log = new List<string>();
        internal static readonly List<string> errors = new List<string>();
        internal static string lastSound;
        internal static bool quit;
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>Starts a fresh world: no objects, scenes or time, and the PlayerPrefs of this file.</summary>
        public static void Reset(string prefsFile, SystemLanguage systemLanguage = SystemLanguage.English,
            NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            foreach (GameObject go in Engine.objects) go.destroyed = true;
            foreach (MonoBehaviour m in Engine.behaviours) m.destroyed = true;
            Engine.objects.Clear();
            Engine.behaviours.Clear();
            Engine.coroutines.Clear();
            SceneManager.scenes.Clear();
            Time.timeScale = 1f;
            Time.time = Time.unscaledTime = Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            Input.down.Clear();
            Input.up.Clear();
            pressed.Clear();
            log.Clear();
            errors.Clear();
            lastSound = null;
            quit = false;
            language = systemLanguage;
            reachability = internetReachability;
            PlayerPrefs.Use(prefsFile);
        }

        public static void RegisterScene(string name, Action builder) => SceneManager.scenes.Add((name, builder));
        public static void LoadScene(string name) => SceneManager.Load(SceneManager.scenes.FindIndex(s => s.name == name));

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested => quit;
        /// <summary>Messages logged with Debug.LogError or thrown by a script.</summary>
        public static IReadOnlyList<string> Errors => errors;
        public static string LastSound => lastSound;

        /// <summary>One frame of dt real seconds.</summary>
        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;
            Time.realtimeSinceStartup += dt;
            Input.up = Input.down;
            Input.down = pressed;
            pressed = new HashSet<KeyCode>();
            Engine.Frame();
            SceneManager.LoadPending();
        }

        /// <summary>Frames at 60 a second for the given real seconds; stops early on Application.Quit.</summary>
        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60) && !quit; i++) Step(1f / 60f);
        }

        /// <summary>The key is down in the next frame and up in the one after.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);

        public static void PointerDown(GameObject go)
        {
            var data = new PointerEventData { position = Input.mousePosition };
            foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        }

        public static void PointerUp(GameObject go)
        {
            var data = new PointerEventData { position = Input.mousePosition };
            foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
        }

        /// <summary>OnTriggerEnter on both colliders' scripts, as the physics engine sends it.</summary>
        public static void TriggerEnter(Collider a, Collider b) => Trigger("OnTriggerEnter", a, b);
        public static void TriggerExit(Collider a, Collider b) => Trigger("OnTriggerExit", a, b);

        static void Trigger(string message, Collider a, Collider b)
        {
            foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>().Where(m => m.isActiveAndEnabled)) Engine.Send(m, message, b);
            foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>().Where(m => m.isActiveAndEnabled)) Engine.Send(m, message, a);
        }

        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour m in Engine.behaviours.Where(m => m.isActiveAndEnabled).ToList()) Engine.Send(m, "OnApplicationFocus", focus);
        }

        /// <summary>Active objects, in the order they were made.</summary>
        public static IEnumerable<GameObject> ActiveObjects => Engine.objects.Where(g => g.activeInHierarchy).ToList();

        /// <summary>What was logged, opened, shared or shown by a service since the last call.</summary>
        public static List<string> TakeRecord()
        {
            var taken = log.ToList();
            log.Clear();
            return taken;
        }

        internal static void Record(string line) => log.Add(line);
    }
}
