// Stand-in for the game engine's UnityEngine API (plain, not an engine): game objects, their components and activation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, asset, keep;
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        // An asset lives outside the scene: never updated or found, only cloned.
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            // Every object here carries a RectTransform, while Unity gives a new GameObject a
            // plain Transform.
            transform = (Transform)Attach(typeof(RectTransform));
            transform.Attach(null);
        }

        internal static GameObject NewAsset(string name)
        {
            return new GameObject(name, true);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf => self;

        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parent;
                return self && !destroyed && (p == null ? !asset : p.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (self != value)
            {
                self = value;
                Refresh();
            }
        }

        // Runs Awake/OnEnable/OnDisable for whatever the last change woke or put to sleep under this object.
        internal void Refresh()
        {
            foreach (Component c in comps.ToArray())
            {
                (c as MonoBehaviour)?.Refresh();
            }
            foreach (Transform k in transform.kids.ToArray())
            {
                if (k.gameObject.self)
                {
                    k.gameObject.Refresh();
                }
            }
        }

        public static GameObject Find(string name)
        {
            // The whole name must match; Unity also reads a name containing '/' as a path down the
            // hierarchy.
            return Collect(false).Find(g => g.name == name);
        }

        internal Component Attach(Type type)
        {
            Component.nextOwner = this;
            Component c = (Component)Activator.CreateInstance(type, true);
            comps.Add(c);
            if (c is MonoBehaviour b)
            {
                EngineHost.behaviours.Add(b);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent need in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(need.type) == null)
                {
                    AddComponent(need.type);
                }
            }
            Component c = Attach(componentType);
            (c as MonoBehaviour)?.Refresh();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public Component GetComponent(Type type)
        {
            return comps.Find(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Gather(comps, list);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        // Depth first in sibling order, this object first.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                List<GameObject> tree = new List<GameObject>();
                Walk(includeInactive, tree);
                foreach (GameObject g in tree)
                {
                    Gather(g.comps, list);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && (includeInactive || t.gameObject.activeInHierarchy))
                {
                    return c;
                }
            }
            return default;
        }

        static void Gather<T>(List<Component> from, List<T> to)
        {
            foreach (Component c in from)
            {
                if (c is T t)
                {
                    to.Add(t);
                }
            }
        }

        internal void Walk(bool inactive, List<GameObject> list)
        {
            if (inactive || self)
            {
                list.Add(this);
                foreach (Transform k in transform.kids)
                {
                    k.gameObject.Walk(inactive, list);
                }
            }
        }

        internal List<GameObject> Tree(bool inactive)
        {
            List<GameObject> list = new List<GameObject>();
            Walk(inactive, list);
            return list;
        }

        // Calls the named method (with the value when it takes one) on every behaviour of an active object.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            // No error is logged when no behaviour has the method; Unity's default RequireReceiver
            // option logs one.
            foreach (Component c in comps.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed)
                {
                    b.Call(methodName, value);
                }
            }
        }

        internal void Kill()
        {
            List<GameObject> tree = Tree(true);
            foreach (GameObject g in tree)
            {
                g.dying = true;
                g.comps.ForEach(c => c.dying = true);
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.comps.ToArray())
                {
                    c.Dying();
                }
            }
            transform.Detach();
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                g.comps.ForEach(c => c.destroyed = true);
            }
        }
    }
}
