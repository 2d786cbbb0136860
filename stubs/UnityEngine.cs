// Stand-in for the Unity engine (UnityEngine): its objects, components and frame loop, with only
// the members the game's scripts call, plus Engine, the hooks a host uses to register scenes and
// play frames and taps. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        /// <summary>Copies a prefab and its components, field values as they are, into the scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // This stub copies only the object's own components, each as a MemberwiseClone, and
            // ignores the rotation. Unity also copies child objects and applies the rotation.
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.components.Clear();
            foreach (var component in original.components)
            {
                copy.Add(component.Copy());
            }
            copy.transform.position = position;
            Engine.Enter(copy);
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0)
        {
            if (obj)
            {
                Engine.doomed.Add((obj, Time.time + t));
            }
        }

        public static void DontDestroyOnLoad(GameObject target) => target.keep = true;

        public static Object[] FindObjectsOfType(Type type) =>
            Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray<Object>();

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            // This stub wakes only this object and never sends OnDisable. Unity also sends Awake
            // and OnEnable to children that become active, and sends OnDisable on deactivation.
            if (!wasActive && activeInHierarchy && Engine.scene.Contains(this))
            {
                Engine.Wake(this);
            }
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Send(methodName));

        /// <summary>Runs the routine to its first yield at once; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, Time.time + time, methodName));

        internal object Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(this, null);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>
    /// The host's hooks: scene builders by build index, loading, frames and taps. One world: what
    /// DontDestroyOnLoad keeps, and every static, lives on across loads.
    /// </summary>
    public static class Engine
    {
        static readonly Dictionary<int, Func<GameObject[]>> builders = new Dictionary<int, Func<GameObject[]>>();
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour by, float at, string method)> invokes = new List<(MonoBehaviour, float, string)>();
        static readonly List<(MonoBehaviour by, float at, IEnumerator routine)> routines = new List<(MonoBehaviour, float, IEnumerator)>();
        internal static readonly List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
        internal static int buildIndex = -1, next = -1;

        public static void RegisterScene(int buildIndex, Func<GameObject[]> build) => builders[buildIndex] = build;

        /// <summary>Removes all but the DontDestroyOnLoad objects and builds the scene.</summary>
        public static void Load(int index)
        {
            foreach (var obj in scene.Where(g => !g.keep).ToList())
            {
                Remove(obj);
            }
            buildIndex = index;
            next = -1;
            Enter(builders[index]());
            Sweep();
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (var behaviour in live.Where(b => b && b.gameObject.activeInHierarchy))
            {
                behaviour.Send("Update");
            }
            foreach (var due in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.by)
                {
                    due.by.Send(due.method);
                }
            }
            // A routine started earlier in this frame whose yield is not a WaitForSeconds is due
            // at once and resumes later in this same frame. Unity resumes a yield null on the next
            // frame.
            foreach (var due in routines.Where(r => r.at <= Time.time).ToList())
            {
                routines.Remove(due);
                if (due.by)
                {
                    Step(due.by, due.routine);
                }
            }
            if (next >= 0)
            {
                Load(next);
            }
            Sweep();
        }

        /// <summary>A tap on pixel x, y, origin bottom left, held for one frame.</summary>
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = true;
            Frame(1 / 60f);
            Input.down = false;
        }

        internal static void Enter(params GameObject[] objects)
        {
            scene.AddRange(objects);
            foreach (var obj in objects.Where(g => g.activeInHierarchy))
            {
                Wake(obj);
            }
        }

        internal static void Wake(GameObject obj)
        {
            foreach (var behaviour in obj.components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    behaviour.Send("Awake");
                }
                behaviour.Send("OnEnable");
            }
        }

        internal static void Step(MonoBehaviour by, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((by, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
            }
        }

        static void Sweep()
        {
            foreach (var due in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(due);
                Remove(due.obj);
            }
        }

        static void Remove(GameObject obj)
        {
            // This stub sends no OnDisable or OnDestroy to the removed behaviours, unlike Unity.
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            scene.Remove(obj);
        }
    }
}
