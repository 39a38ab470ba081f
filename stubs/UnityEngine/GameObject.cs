// Stand-in for UnityEngine.GameObject: components, activation as Unity 4 had it, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keep;
        /// A template loaded from Resources: not in the scene, never updated.
        internal bool isAsset;
        readonly Transform t;
        /// <summary>
        /// Any string can be set as a tag here; Unity throws when the tag is not defined in its tag
        /// list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] types) : this(name, false)
        {
            foreach (Type type in types) AddComponent(type);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            t = new Transform();
            t.go = this;
            components.Add(t);
            if (!asset) EngineLoop.roots.Add(this);
        }

        public Transform transform { get { return t; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return !isAsset && activeSelfValue && (t.parent == null || t.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            List<GameObject> before = t.Walk().Select(x => x.gameObject).Where(g => g.activeInHierarchy).ToList();
            activeSelfValue = value;
            Changed(before);
        }

        public void SetActiveRecursively(bool value)
        {
            List<GameObject> before = t.Walk().Select(x => x.gameObject).Where(g => g.activeInHierarchy).ToList();
            foreach (Transform x in t.Walk()) x.gameObject.activeSelfValue = value;
            Changed(before);
        }

        internal void Changed(List<GameObject> before)
        {
            foreach (GameObject g in t.Walk().Select(x => x.gameObject).ToList())
            {
                bool was = before.Contains(g), now = g.activeInHierarchy;
                if (was == now || g.destroyed) continue;
                foreach (Component c in g.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (now) g.Wake(c);
                    else if (b != null && b.awoken)
                    {
                        if (b.enabled) EngineLoop.Call(b, "OnDisable");
                        if (b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
                    }
                }
            }
        }

        /// Awake (once) and OnEnable of a component whose object is active.
        internal void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || c.destroyed || !activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                EngineLoop.Call(b, "Awake");
            }
            if (b.enabled && !b.destroyed && activeInHierarchy) EngineLoop.Call(b, "OnEnable");
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Wake(c);
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.awoken && activeInHierarchy && b.enabled) EngineLoop.Call(b, "OnDisable");
            if (b != null && b.awoken) EngineLoop.Call(b, "OnDestroy");
            if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
            c.destroyed = true;
            components.Remove(c);
        }

        internal void DestroyNow()
        {
            foreach (Transform x in t.Walk().Reverse().ToList())
            {
                GameObject g = x.gameObject;
                if (g.destroyed) continue;
                foreach (Component c in g.components.ToArray()) if (!(c is Transform)) g.RemoveComponent(c);
                g.destroyed = true;
                x.destroyed = true;
            }
            if (t.parent != null) t.parent.children.Remove(t);
            EngineLoop.roots.Remove(this);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return t.Walk().Select(x => x.gameObject).Where(g => includeInactive || g.activeSelfValue && g.activeInHierarchy || g == this)
                .SelectMany(g => g.components.OfType<T>()).ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform x = t; x != null; x = x.parent)
            {
                T c = x.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public bool CompareTag(string other) { return tag == other; }

        /// <summary>
        /// The options argument is not used here, so a missing receiver passes silently, while
        /// Unity with RequireReceiver logs an error.
        /// </summary>
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) EngineLoop.Call(c, method, value, true);
        }

        public static GameObject Find(string path)
        {
            string[] parts = path.TrimStart('/').Split('/');
            foreach (GameObject g in EngineLoop.AllObjects())
            {
                if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                Transform x = g.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    x = x.parent;
                    ok = x != null && x.name == parts[i];
                }
                if (ok && (!path.StartsWith("/") || x.parent == null)) return g;
            }
            return null;
        }
        /// <summary>
        /// An undefined tag gives an empty array here, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.AllObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }
}
