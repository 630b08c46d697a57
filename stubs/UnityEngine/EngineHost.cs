// Stand-in for the Unity engine (UnityEngine): the player loop, scenes, time, input, PlayerPrefs and
// Application. EngineHost is not Unity's API: it is the small part the host (example/, tests/) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>The builders of the scenes by build index; a builder creates the scene's objects.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static int scene { get; private set; }
        public static bool quit { get; internal set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, float at)> pending = new List<(GameObject, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static bool building;
        internal static int frame;
        internal static int sceneToLoad = -1;
        internal static KeyCode? held, wasHeld;

        /// <summary>Starts the game anew: every object goes, kept ones too, PlayerPrefs are read from
        /// prefsFile and scene 0 is built.</summary>
        public static void Restart(string prefsFile)
        {
            foreach (var obj in objects.ToArray())
                Kill(obj);
            pending.Clear();
            routines.Clear();
            touching.Clear();
            (Time.now, Time.timeScale, quit, held, wasHeld) = (0, 1, false, null, null);
            PlayerPrefs.Load(prefsFile);
            Load(0);
        }

        /// <summary>Keeps the object out of every scene, as a prefab is.</summary>
        public static void Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform)
                Prefab(child.gameObject);
        }

        /// <summary>Holds the key down for the next frame.</summary>
        public static void HoldKey(KeyCode key) => held = key;

        public static void Run(float seconds)
        {
            for (var i = 0; i < Math.Round(seconds * 60) && !quit; i++)
                Frame();
        }

        public static void Frame()
        {
            foreach (var script in Live())
                Begin(script);
            Physics();
            foreach (var script in Live())
            {
                Begin(script);
                Send(script, "Update");
            }
            foreach (var routine in routines.ToArray())
                if (routine.frame < frame && routine.at <= Time.now)
                    Step(routine);
            foreach (var script in Live())
                Send(script, "LateUpdate");

            foreach (var destroy in pending.ToArray())
                if (destroy.at <= Time.now)
                {
                    pending.Remove(destroy);
                    Kill(destroy.obj);
                }
            if (sceneToLoad >= 0)
            {
                foreach (var obj in objects.ToArray())
                    if (!Root(obj).kept)
                        Kill(obj);
                Load(sceneToLoad);
            }
            Time.now += Time.deltaTime;
            frame++;
            (wasHeld, held) = (held, null);
        }

        static IEnumerable<MonoBehaviour> Live() => objects.ToArray()
            .SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray())
            .Where(s => s.alive && s.awoken && s.enabled && s.gameObject.activeInHierarchy);

        static void Begin(MonoBehaviour script)
        {
            if (!script.started)
            {
                script.started = true;
                Send(script, "Start");
            }
        }

        static void Send(MonoBehaviour script, string message, params object[] args) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);

        static GameObject Root(GameObject obj) => obj.transform.parent is null ? obj : Root(obj.transform.parent.gameObject);

        static void Load(int index)
        {
            (scene, sceneToLoad, building) = (index, -1, true);
            scenes[index]();
            building = false;
            foreach (var obj in objects.ToArray())
                Wake(obj);
        }

        /// <summary>Awake for the scripts of an active object in the scene, once; for a scene being
        /// built, after its builder is done.</summary>
        internal static void Wake(GameObject obj)
        {
            if (building || obj.dead || !obj.activeInHierarchy || !objects.Contains(obj))
                return;
            foreach (var script in obj.components.OfType<MonoBehaviour>().ToArray())
                if (!script.awoken && !obj.dead)
                {
                    script.awoken = true;
                    Send(script, "Awake");
                }
            foreach (Transform child in obj.transform)
                Wake(child.gameObject);
        }

        /// <summary>Destroys at once, children with their parent.</summary>
        internal static void Kill(GameObject obj)
        {
            if (obj.dead)
                return;
            foreach (Transform child in obj.transform)
                Kill(child.gameObject);
            obj.dead = true;
            objects.Remove(obj);
            obj.transform.Attach(null);
            foreach (var script in obj.components.OfType<MonoBehaviour>())
                if (script.awoken)
                    Send(script, "OnDestroy");
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds game time.</summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine) => Step((owner, routine, 0, frame));

        static void Step((MonoBehaviour owner, IEnumerator routine, float at, int frame) entry)
        {
            routines.Remove(entry);
            if (entry.owner && entry.routine.MoveNext())
                routines.Add((entry.owner, entry.routine, Time.now + ((entry.routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
        }

        /// <summary>Moves the agents, then sends the trigger messages: each enabled collider is a sphere.</summary>
        static void Physics()
        {
            foreach (var agent in Object.FindObjectsOfType<NavMeshAgent>())
                if (agent.enabled)
                    agent.Move();
            var colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Length; i++)
                for (var j = i + 1; j < colliders.Length; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (Vector3.Distance(pair.Item1.transform.position, pair.Item2.transform.position) < pair.Item1.radius + pair.Item2.radius)
                    {
                        now.Add(pair);
                        Touch(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
                    }
                }
            foreach (var pair in touching)
                if (!now.Contains(pair) && colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2))
                    Touch(pair, "OnTriggerExit");
            touching = now;
        }

        static void Touch((Collider a, Collider b) pair, string message)
        {
            foreach (var script in pair.a.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Send(script, message, pair.b);
            foreach (var script in pair.b.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Send(script, message, pair.a);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Each frame is a fixed 1/60 s of real time, times timeScale.</summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => timeScale / 60;
        internal static float now;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is left out.</summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => EngineHost.held == key;
        public static bool GetKey(string name) => EngineHost.held?.ToString().ToLowerInvariant() == name;
        public static bool GetKeyDown(string name) => GetKey(name) && EngineHost.wasHeld != EngineHost.held;
    }

    /// <summary>Save writes the values to the file that the host named; the next start reads them back.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path).Select(l => l.Split('=')))
                    values[line[0]] = int.Parse(line[1]);
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Application
    {
        /// <summary>Every scene is local, so each is fully streamed.</summary>
        public static float GetStreamProgressForLevel(int levelIndex) => 1;
        public static void OpenURL(string url) => Console.WriteLine("Opened URL: " + url);

        public static void Quit()
        {
            EngineHost.quit = true;
            Console.WriteLine("Application.Quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("Debug.Log: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame: the lines after the call still run in the old scene.</summary>
        public static void LoadScene(int sceneBuildIndex) => EngineHost.sceneToLoad = sceneBuildIndex;
    }
}
