// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour:
// plain objects in a single-threaded loop (Player) with Unity's messages; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objName;
        internal bool destroyed;

        public virtual string name { get { return objName; } set { objName = value; } }
        public override string ToString() { return name; }
        public override int GetHashCode() { return id; }
        public override bool Equals(object other) { return this == (other as Object); }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        public static Object Instantiate(Object original) { return Views.Clone(original, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Views.Clone(original, null); }

        /// <summary>
        /// Unity's Destroy also takes a delay; this one always waits for the end of the frame, when
        /// Flush runs.
        /// </summary>
        public static void Destroy(Object o) { EngineLoop.Destroy(o); }
        public static void DestroyImmediate(Object o) { EngineLoop.Kill(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
            // Unity keeps only a root object, or a component on one, and only warns for a child;
            // this stub keeps the whole root of whatever object it is given.
            if (go != null) go.transform.root.gameObject.keep = true;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        /// Unity 4's shortcut to the object's active.
        public bool active { get { return go.active; } set { go.active = value; } }
        public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
        public Camera camera { get { return go.GetComponent<Camera>(); } }
        public Animation animation { get { return go.GetComponent<Animation>(); } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string method, object value = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { go.SendMessage(method, value, o); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (go != null && go.activeInHierarchy && awoken) EngineLoop.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            routines.Add(c);
            c.Resume(true);
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopCoroutine(string method)
        {
            foreach (Coroutine c in routines.ToArray()) if (c.Runs(method)) c.Stop();
        }
        public void StopAllCoroutines() { foreach (Coroutine c in routines.ToArray()) c.Stop(); }

        public static void print(object message) { Debug.Log(message); }
    }

    /// The game loop standing in for the Unity player: the start and the tests step it.
    public static class EngineLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// Builds the content of a scene by name; the start sets it.
        public static Action<string> SceneBuilder;
        /// <summary>
        /// Each frame moves the clock by exactly this step, a fixed 30 frames a second, where
        /// Unity's frame times vary; Run(1) makes 30 frames.
        /// </summary>
        public const float Step = 1f / 30f;

        public static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject r in roots.ToArray())
                foreach (Transform t in r.transform.Walk()) yield return t.gameObject;
        }

        /// Runs one frame: Start, Update, coroutines, LateUpdate, then the frame's destructions.
        public static void Frame()
        {
            Time.Advance(Step);
            List<Behaviour> live = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .OfType<Behaviour>().ToList();
            foreach (Behaviour b in live)
            {
                if (b.destroyed || !b.isActiveAndEnabled || !b.awoken) continue;
                // Unity calls every pending Start before the frame's first Update; here each
                // behaviour's Start is followed at once by its own Update, so an earlier
                // behaviour's Update can run before a later one's Start.
                if (!b.started) { b.started = true; Call(b, "Start", null, true); }
                if (!b.destroyed && b.isActiveAndEnabled) Call(b, "Update");
            }
            foreach (MonoBehaviour m in live.OfType<MonoBehaviour>())
                foreach (Coroutine c in m.routines.ToArray()) if (!m.destroyed) c.Resume(false);
            // Physics steps after Update and coroutines here, where Unity runs its fixed-step
            // physics before Update.
            Physics.Step();
            foreach (Behaviour b in live)
                if (!b.destroyed && b.isActiveAndEnabled && b.started) Call(b, "LateUpdate");
            Input.EndFrame();
            Flush();
            Application.Tick();
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = Mathf.RoundToInt(seconds / Step); i < n; i++) Frame();
        }

        /// Forgets every object and the clock: a fresh player for the next run.
        public static void Reset()
        {
            foreach (GameObject g in AllObjects().ToList())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            roots.Clear();
            doomed.Clear();
            Errors.Clear();
            Application.Reset();
            Time.Reset();
        }

        internal static void Destroy(Object o)
        {
            if (!ReferenceEquals(o, null) && !doomed.Contains(o)) doomed.Add(o);
        }

        internal static void Flush()
        {
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                Kill(o);
            }
        }

        internal static void Kill(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null) go.DestroyNow();
            else if (o is Component) ((Component)o).gameObject.RemoveComponent((Component)o);
            else o.destroyed = true;
        }

        internal static void UnloadScene()
        {
            foreach (GameObject r in roots.ToArray()) if (!r.keep) r.DestroyNow();
        }

        static MethodInfo Find(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = m;
            return m;
        }

        /// Calls a Unity message on one component; an IEnumerator result runs as a coroutine when asked.
        public static object Call(object target, string name, object arg = null, bool coroutine = false)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            object r;
            try
            {
                r = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Fail(e.InnerException);
                return null;
            }
            if (coroutine && r is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)r);
            return r;
        }

        /// As in Unity, an exception in a message or coroutine is logged and the loop goes on; the tests read Errors.
        public static readonly List<Exception> Errors = new List<Exception>();
        internal static void Fail(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }
    }
}
