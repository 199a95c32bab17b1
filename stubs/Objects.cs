// Stand-in for the Unity engine (not Unity's code): objects, components, camera, animator and 2D physics,
// written from what the game's scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public override string ToString() => GetType().Name;

        static bool Gone(Object o) => o is null || o.destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Destroying happens at the frame's end.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) Host.destroyQueue.Add(gameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject gameObject) gameObject.scene = -1;
        }

        // Copies the object and its components' field values into the active scene.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components.Skip(1))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy as T;
        }

        public static T FindObjectOfType<T>() where T : Object => Host.Live().OfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
            (includeInactive ? Host.objects.SelectMany(g => g.components) : Host.Live()).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        bool active = true;
        internal int scene; // build index of the scene that holds it; -1 once carried over
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name = "New Game Object") : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                scene = Host.activeScene;
                Host.objects.Add(this);
            }
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // Calls the method of that name on every script of the object (the host also selects objects this way).
        public void SendMessage(string methodName) => Host.Send(this, methodName);

        public static GameObject Find(string name) => Host.Active().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal bool awoken, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    // Positions are world positions; a child is destroyed, carried over and hidden with its parent.
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;
        public Transform parent;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Host.Live().OfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        // Screen units are world units measured from the camera's centre.
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    public class Animator : Behaviour
    {
        // The stand-in's own: the length of the one clip, in seconds, and the animation event at its end.
        public float clipLength = 0.3f;
        public string clipEvent;
        float played = -1;

        public void SetTrigger(string name) => played = 0;

        void Update()
        {
            if (played < 0) return;
            played += Time.deltaTime;
            if (played < clipLength - 0.001f) return;
            played = -1;
            gameObject.SendMessage(clipEvent);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Host.Live().OfType<CircleCollider2D>()
                .Where(c => Vector2.Distance(c.transform.position, point) <= radius + c.radius).ToArray();
    }
}
