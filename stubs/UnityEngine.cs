// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, Social): only the
// members that src/ calls, plus the player loop that the engine runs itself (Engine), which the
// start and the tests drive. It draws nothing; the start prints its objects as a text screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Only GameObjects are destroyed here: their behaviours get OnDisable when enabled,
        /// then OnDestroy.</summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            if (GameObject.all.Remove(gameObject))
            {
                Engine.invokes.RemoveAll(call => call.target.gameObject == gameObject);
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>())
                {
                    if (behaviour.enabled && gameObject.activeInHierarchy)
                    {
                        behaviour.Send("OnDisable");
                    }
                    behaviour.Send("OnDestroy");
                }
                gameObject.children.ForEach(Destroy);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).persistent = true;
        }
    }

    public class GameObject : Object
    {
        /// <summary>Live objects in the order they were made, kept ones first.</summary>
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        readonly GameObject parent;
        bool active = true;
        internal bool persistent;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            parent?.children.Add(this);
            all.Add(this);
        }

        public bool activeInHierarchy => active && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>Awake and OnEnable come when the scene that makes the component has loaded.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (GameObject child in children)
            {
                if (found == null)
                {
                    found = child.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        /// <summary>Active objects only, as in the engine.</summary>
        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>Calls a message such as Start, when the script has it. As in the engine, an
        /// exception is logged and the game goes on.</summary>
        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                Engine.Guard(() => method.Invoke(this, null), GetType().Name + "." + message);
            }
        }
    }

    /// <summary>The player loop: scenes in build order, frames of a fixed step, delayed calls.</summary>
    public static class Engine
    {
        public const float frameTime = 0.05f;
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static string sceneToLoad;
        /// <summary>Scene loads so far.</summary>
        public static int loads;

        /// <summary>The next build index; build makes the scene's objects, as its scene file did.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        /// <summary>True while a scene load or a delayed call is waiting.</summary>
        public static bool Busy => sceneToLoad != null || invokes.Count > 0;

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Enabled<MonoBehaviour>().Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in Enabled<MonoBehaviour>().Where(behaviour => behaviour.started))
            {
                behaviour.Send("Update");
            }
            foreach (var call in invokes.Where(call => call.time <= Time.time).ToList())
            {
                if (invokes.Remove(call))
                {
                    call.target.Send(call.method);
                }
            }
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                Load(name);
            }
        }

        /// <summary>Enabled behaviours of active objects that are still there.</summary>
        public static IEnumerable<T> Enabled<T>() where T : Behaviour
        {
            return GameObject.all.Where(gameObject => gameObject.activeInHierarchy)
                .SelectMany(gameObject => gameObject.components).OfType<T>().ToList()
                .Where(behaviour => behaviour.enabled && GameObject.all.Contains(behaviour.gameObject));
        }

        static void Load(string name)
        {
            GameObject.all.Where(gameObject => !gameObject.persistent).ToList().ForEach(Object.Destroy);
            int buildIndex = scenes.FindIndex(scene => scene.name == name);
            SceneManager.activeScene = new Scene(name, buildIndex);
            int first = GameObject.all.Count;
            scenes[buildIndex].build();
            foreach (MonoBehaviour behaviour in Enabled<MonoBehaviour>().Where(behaviour => GameObject.all.IndexOf(behaviour.gameObject) >= first))
            {
                behaviour.Send("Awake");
                behaviour.Send("OnEnable");
            }
            loads++;
            foreach (Delegate handler in SceneManager.sceneLoaded?.GetInvocationList() ?? new Delegate[0])
            {
                Guard(() => handler.DynamicInvoke(SceneManager.activeScene, LoadSceneMode.Single), "sceneLoaded");
            }
        }

        internal static void Guard(Action action, string where)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                Console.Error.WriteLine("error in " + where + ": " + cause.GetType().Name + ": " + cause.Message);
                Debug.Log(cause);
            }
        }

        /// <summary>A new session: no objects, scenes, handlers or waiting calls.</summary>
        public static void Reset()
        {
            GameObject.all.ToList().ForEach(Object.Destroy);
            scenes.Clear();
            invokes.Clear();
            sceneToLoad = null;
            SceneManager.sceneLoaded = null;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public class Sprite : Object
    {
    }

    public static class Time
    {
        public static float deltaTime = Engine.frameTime;
        public static float time;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    /// <summary>Writes to Player.log in the persistent data folder, as the engine does.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            File.AppendAllText(Path.Combine(Application.persistentDataPath, "Player.log"), message + Environment.NewLine);
        }
    }

    public static class Application
    {
        static string persistent;
        /// <summary>The program's folder; the databases lie in its assets/.</summary>
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/');

        public static string persistentDataPath
        {
            get => persistent ?? (persistentDataPath = Path.Combine(dataPath, "persistent"));
            set => persistent = Directory.CreateDirectory(value).FullName;
        }
    }

    /// <summary>Kept in PlayerPrefs.json under the persistent data path, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string loadedFrom;

        static Dictionary<string, string> Prefs
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (loadedFrom != file)
                {
                    loadedFrom = file;
                    prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Prefs.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(prefs));
        }
    }

    /// <summary>Reads "jar:file://folder!/path" from that folder, as the player reads its package.
    /// A missing file gives no bytes and an error, as a failed load does.</summary>
    public class WWW
    {
        public readonly bool isDone = true;
        public readonly byte[] bytes = new byte[0];
        public readonly string error;

        public WWW(string url)
        {
            string[] parts = url.Substring("jar:file://".Length).Split("!/");
            string path = Path.Combine(parts[0], parts[1]);
            if (File.Exists(path))
            {
                bytes = File.ReadAllBytes(path);
            }
            else
            {
                error = "404 Not Found";
            }
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>Stand-in for the platform's sign-in and leaderboard service.</summary>
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[social] leaderboard shown");
        }
    }

    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine("[social] signed in");
            callback(authenticated);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public readonly record struct Scene(string name, int buildIndex);

    public static class SceneManager
    {
        internal static Scene activeScene;
        public static UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        /// <summary>A scene that is not loaded comes back empty.</summary>
        public static Scene GetSceneByName(string name)
        {
            return activeScene.name == name ? activeScene : new Scene(null, -1);
        }
    }
}
