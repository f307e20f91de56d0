// Stand-in for the Unity engine (not rebuilt): only the part of UnityEngine that the game's scripts
// call, with Engine as a plain player loop in place of Unity's and scene builders in place of scene files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// As in Unity, an object of a scene that was unloaded compares equal to null.
        /// </summary>
        internal virtual bool Dropped => false;

        public static bool operator ==(Object a, Object b) => a is null || a.Dropped ? b is null || b.Dropped : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The copy keeps the original's name here, whereas Unity's Instantiate appends "(Clone)"
        /// to it.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => original.Copy();

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.Objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(found => found != null);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        internal bool dropped;

        internal override bool Dropped => dropped;

        public RectTransform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Sync(this);
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            Engine.Sync(this);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Searches inactive children too, unlike Unity's default GetComponentInChildren, which
        /// returns a component only from an active GameObject.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                found ??= child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            foreach (Component component in components.Skip(1))
                copy.Attach(component.Copy());
            foreach (Transform child in transform)
                child.gameObject.Copy().transform.SetParent(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool Dropped => gameObject.dropped;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();

        /// <summary>
        /// A shallow field copy: references to objects inside the copied hierarchy still point at
        /// the originals, whereas Unity's Instantiate remaps them to the new copies.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        /// <summary>
        /// A plain stored value: moving a parent does not move its children here, unlike Unity's
        /// position, which is in world space and follows the parent.
        /// </summary>
        public Vector3 position { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            Engine.Sync(gameObject);
        }

        /// <summary>
        /// Only a direct child's exact name matches here; Unity's Transform.Find also accepts a
        /// slash-separated path to deeper children.
        /// </summary>
        public Transform Find(string name) => children.Find(child => child.name == name);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledNow, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(routine);

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.enabledNow = copy.started = false;
            return copy;
        }
    }

    /// <summary>
    /// The player loop that Unity would run.
    /// </summary>
    public static class Engine
    {
        class Routine
        {
            public IEnumerator Steps;
            public int Frame;
            public float At;
        }

        /// <summary>
        /// Scene builders by name, in place of scene files.
        /// </summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static List<GameObject> Objects { get; private set; } = new List<GameObject>();

        static List<Routine> routines = new List<Routine>();
        static string pendingScene;
        static bool building;
        static int frame;

        internal static void LoadScene(string sceneName) => pendingScene = sceneName;

        internal static Coroutine Run(IEnumerator steps)
        {
            Routine routine = new Routine { Steps = steps };
            if (Step(routine))
                routines.Add(routine);
            return new Coroutine();
        }

        static bool Step(Routine routine)
        {
            if (!routine.Steps.MoveNext())
                return false;
            routine.Frame = frame;
            routine.At = routine.Steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            return true;
        }

        /// <summary>
        /// Awake and OnEnable for the behaviours below go that are now shown, OnDisable for those now hidden.
        /// </summary>
        internal static void Sync(GameObject go)
        {
            if (building)
                return;
            bool shown = go.activeInHierarchy && !go.dropped;
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (shown && !behaviour.enabledNow)
                {
                    if (!behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        behaviour.Call("Awake");
                    }
                    behaviour.enabledNow = true;
                    behaviour.Call("OnEnable");
                }
                else if (!shown && behaviour.enabledNow)
                {
                    behaviour.enabledNow = false;
                    behaviour.Call("OnDisable");
                }
            }
            foreach (Transform child in go.transform)
                Sync(child.gameObject);
        }

        static void SyncRoots() => Objects.Where(go => go.transform.parent is null).ToList().ForEach(Sync);

        public static void Frame(float deltaTime)
        {
            if (pendingScene != null)
            {
                // A name with no builder throws KeyNotFoundException here, one frame after
                // LoadScene; Unity instead logs an error that the scene cannot be loaded.
                Action build = Scenes[pendingScene];
                pendingScene = null;
                foreach (GameObject go in Objects)
                    go.dropped = true;
                // Unloading calls OnDisable only; Unity would also call OnDestroy on each
                // behaviour of the unloaded scene.
                SyncRoots();
                Objects = new List<GameObject>();
                routines.Clear();
                building = true;
                build();
                building = false;
                SyncRoots();
            }

            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            frame++;

            List<MonoBehaviour> behaviours = Objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabledNow && !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabledNow && b.started))
                behaviour.Call("Update");
            foreach (Routine routine in routines.ToList())
            {
                if (frame > routine.Frame && Time.time >= routine.At && !Step(routine))
                    routines.Remove(routine);
            }
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float time;
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>
        /// Where saves go: the current folder unless set.
        /// </summary>
        public static string persistentDataPath = ".";
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => new Vector2(0, 0);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 one => new Vector3(1, 1, 1);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color red => new Color(1, 0, 0, 1);
    }

    public class Sprite : Object
    {
    }

    public class Animator : MonoBehaviour
    {
        public string playedState { get; private set; }

        public void Play(string stateName) => playedState = stateName;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class MultilineAttribute : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
