// Stand-in for the Unity engine (not Unity's code): the frame loop, script messages, scenes, and the small
// static parts (Application, Time, Debug). Host is the stand-in's own: the program that plays the game
// registers its scenes here and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static int activeScene, sceneToLoad = -1;

        // Starts afresh, as a new run of the game: no objects or scenes, saved prefs read again from the file.
        public static void Reset()
        {
            objects.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            touching.Clear();
            sceneToLoad = -1;
            Application.isPlaying = true;
            PlayerPrefs.Unload();
            Random.Reset();
        }

        // Scenes are registered in build order, each with the code that creates its objects.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        // An object outside every scene, for Instantiate to copy.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        // One frame of 0.02 s.
        public static void Step()
        {
            foreach (var c in Live().Where(c => !c.awoken && Alive(c)))
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            foreach (var c in Live().Where(c => c.awoken && !c.started && Alive(c)))
            {
                c.started = true;
                Call(c, "Start");
            }
            Each("FixedUpdate");
            foreach (var body in Live().OfType<Rigidbody2D>())
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            Triggers();
            Each("Update");
            Each("LateUpdate");
            Input.pressed.Clear();
            Input.click = false;
            while (destroyQueue.Count > 0)
            {
                var batch = objects.Where(g => destroyQueue.Any(d => Under(g, d))).ToList();
                destroyQueue.Clear();
                Destroy(batch);
            }
            if (sceneToLoad >= 0) Load();
        }

        // The active objects in creation order (also the host's listing of them).
        public static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();
        internal static List<Component> Live() => Active().SelectMany(g => g.components).ToList();
        internal static string SceneName(int index) => index >= 0 && index < scenes.Count ? scenes[index].name : "";

        internal static int SceneIndex(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
            return index;
        }

        internal static void Send(GameObject target, string message, object argument = null)
        {
            foreach (var c in target.components.ToList()) Call(c, message, argument);
        }

        // Only scripts on active objects that are not destroyed get messages, OnDestroy aside.
        static bool Alive(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

        static void Each(string message)
        {
            foreach (var c in Live().Where(c => c.started)) Call(c, message);
        }

        // Messages go to private methods found by name; an exception in one script is printed and the frame goes on.
        static void Call(Component c, string message, object argument = null)
        {
            if (message != "OnDestroy" && !Alive(c)) return;
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(c, method.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }

        // Both objects' scripts hear of a trigger contact once, when it begins.
        static void Triggers()
        {
            var colliders = Live().OfType<CircleCollider2D>().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (!a.isTrigger && !b.isTrigger || Vector2.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
            touching = now;
        }

        static bool Under(GameObject child, GameObject root)
        {
            for (var t = child.transform; t is not null; t = t.parent)
                if (ReferenceEquals(t.gameObject, root)) return true;
            return false;
        }

        static GameObject Root(GameObject g) => g.transform.parent is null ? g : Root(g.transform.parent.gameObject);

        static void Destroy(List<GameObject> batch)
        {
            foreach (var g in batch)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
            foreach (var c in batch.SelectMany(g => g.components).Where(c => c.awoken)) Call(c, "OnDestroy");
        }

        // Every object not carried over is destroyed, then the new scene's objects are made.
        static void Load()
        {
            activeScene = sceneToLoad;
            sceneToLoad = -1;
            Destroy(objects.Where(g => Root(g).scene != -1).ToList());
            scenes[activeScene].build();
        }
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; } = true;

        public static void Quit() => isPlaying = false;
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    // Loading happens at the end of the frame.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.SceneName(Host.activeScene), buildIndex = Host.activeScene };
        public static void LoadScene(int sceneBuildIndex) => Host.sceneToLoad = sceneBuildIndex;

        public static void LoadScene(string sceneName)
        {
            int index = Host.SceneIndex(sceneName);
            if (index >= 0) LoadScene(index);
        }
    }
}
