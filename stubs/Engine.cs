// Stand-in for the Unity engine: objects, components, the frame loop, timers and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: it calls Step once a frame.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static double clock;
        internal static string nextScene;
        static bool loading;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            foreach (var source in Live<AudioSource>().ToList()) source.Advance(seconds);

            Wake();

            var colliders = Live<Collider2D>().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // A trigger flag and box overlap are enough here, whereas Unity also needs a
                    // Rigidbody2D on one of the pair and sends OnTriggerEnter2D on the first frame
                    // of contact, which this loop never sends.
                    if ((a.isTrigger || b.isTrigger) && a.Box().Overlaps(b.Box()))
                    {
                        now.Add((a, b));
                        a.gameObject.SendMessage("OnTriggerStay2D", b);
                        b.gameObject.SendMessage("OnTriggerStay2D", a);
                    }
                }
            foreach (var (a, b) in touching.Except(now).Where(p => !p.Item1.destroyed && !p.Item2.destroyed))
            {
                a.gameObject.SendMessage("OnTriggerExit2D", b);
                b.gameObject.SendMessage("OnTriggerExit2D", a);
            }
            touching = now;

            foreach (var b in Live<MonoBehaviour>().ToList())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");

            foreach (var timer in timers.ToList())
                if (timers.Contains(timer) && timer.due <= clock + 1e-6) timer.Run();

            foreach (var o in doomed.ToList()) o.Remove(true);
            doomed.Clear();
            if (nextScene != null) Load();
            Input.wasHeld = Input.mouseHeld;
        }

        /// <summary>Clears every object, timer and setting, as a fresh start of the program does.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToList()) o.Remove(false);
            timers.Clear();
            doomed.Clear();
            touching.Clear();
            nextScene = null;
            Time.timeScale = 1;
            Input.mouseHeld = Input.wasHeld = false;
            AudioListener.volume = 1;
        }

        static void Load()
        {
            string name = nextScene;
            nextScene = null;
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) o.Remove(false);
            timers.RemoveAll(t => t.owner.destroyed);
            SceneManager.active = name;
            Print("scene", name);
            loading = true;
            SceneManager.scenes[name]();
            loading = false;
            Wake();
        }

        /// <summary>Awake, then Start, for the behaviours that have had neither.</summary>
        static void Wake()
        {
            var fresh = Live<Behaviour>().Where(b => !b.awoken).ToList();
            // Awake waits for the next Step or the end of a scene load, whereas Unity runs it
            // inside AddComponent or Instantiate.
            foreach (var b in fresh) { b.awoken = true; Call(b, "Awake"); }
            // Start here also reaches disabled behaviours, which Unity skips until they are
            // enabled.
            foreach (var b in fresh) { b.started = true; Call(b, "Start"); }
        }

        internal static IEnumerable<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

        internal static object Call(object target, string method, params object[] args)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }

        /// <summary>The renderer and the speaker: one line per change of what is shown or heard.</summary>
        internal static void Print(string name, string change)
        {
            if (!loading) Console.WriteLine(name + ": " + change);
        }
    }

    /// <summary>A pending Invoke, animation event or coroutine, in scaled time.</summary>
    class Timer
    {
        public Component owner;
        public string name;
        public double due, repeat = -1;
        public IEnumerator routine;
        public Action call;

        public void Run()
        {
            if (owner.destroyed) Engine.timers.Remove(this);
            else if (routine == null)
            {
                if (repeat < 0) Engine.timers.Remove(this);
                else due += repeat;
                call();
            }
            else if (routine.MoveNext()) due = Engine.clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
            else Engine.timers.Remove(this);
        }
    }

    public class Object
    {
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>Clones the whole hierarchy; references that stay inside it point at the clone's own parts.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            var copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (var c in map.Values.OfType<Component>())
                for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(c) is Object value && map.TryGetValue(value, out var own)) field.SetValue(c, own);
            Engine.Print(copy.name, $"created at ({position.x:0.0}, {position.y:0.0})");
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform))) map[c] = copy.Attach(c.Clone());
            foreach (var child in original.transform.children) Copy(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        internal virtual void Remove(bool print) { }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // No OnEnable or OnDisable is sent, unlike Unity.
            Engine.Print(name, value ? "shown" : "hidden");
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        internal void SendMessage(string method, object value = null)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, method, value);
        }

        internal override void Remove(bool print)
        {
            if (destroyed) return;
            destroyed = true;
            foreach (var child in transform.children.ToList()) child.gameObject.Remove(false);
            foreach (var c in components) c.destroyed = true;
            Engine.objects.Remove(this);
            transform.parent = null;
            if (print) Engine.Print(name, "destroyed");
        }

        public override string ToString() => name;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// MemberwiseClone shares arrays and lists with the original and copies awoken and started,
        /// so a clone of a woken behaviour never gets Awake or Start; Unity copies serialized
        /// arrays and wakes every clone.
        /// </summary>
        internal Component Clone() => (Component)MemberwiseClone();

        internal override void Remove(bool print)
        {
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                Engine.Print(name, value ? "enabled" : "disabled");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        /// <summary>Runs at once up to the first yield.</summary>
        public void StartCoroutine(string methodName)
        {
            var timer = new Timer { owner = this, name = methodName, routine = (IEnumerator)Engine.Call(this, methodName) };
            Engine.timers.Add(timer);
            timer.Run();
        }

        public void StopCoroutine(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.name == methodName && t.routine != null);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Timer { owner = this, due = Engine.clock + time, repeat = repeatRate, call = () => Engine.Call(this, methodName) });

        public void CancelInvoke() => Engine.timers.RemoveAll(t => t.owner == this && t.routine == null);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;

        /// <summary>Setting it keeps the local position, rotation and scale.</summary>
        public Transform parent
        {
            get => up;
            // Unity's parent setter keeps the world position instead.
            set
            {
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => up == null ? localPosition : up.position + up.rotation * Vector3.Scale(up.lossyScale, localPosition);
            set
            {
                if (up == null) { localPosition = value; return; }
                Vector3 local = Quaternion.Inverse(up.rotation) * (value - up.position), scale = up.lossyScale;
                // The local z becomes 0, whereas Unity keeps the z of the given position.
                localPosition = new Vector3(local.x / scale.x, local.y / scale.y, 0);
            }
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        internal Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
    }
}
