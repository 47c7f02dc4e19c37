// Stand-in for the game engine's UnityEngine API (plain, not an engine): objects, null rules, destroy, instantiate and find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string objName = "";
        internal bool destroyed, dying;

        public virtual string name
        {
            get { return objName; }
            set { objName = value; }
        }

        static bool Dead(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return Dead(a) && Dead(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !Dead(o);
        }

        /// <summary>
        /// Only reference equality is checked, so a destroyed object does not Equals null here,
        /// while Unity's Equals agrees with its == and treats a destroyed object as null.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Takes effect at the end of the frame, or once t seconds of scaled time have passed.
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj != null)
            {
                EngineHost.destroys.Add((obj, Time.now + t));
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj.dying)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.Kill();
            }
            else if (obj is Component c)
            {
                c.Kill();
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.keep = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Clone(original, null, false, default, default);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, false, default, default);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, true, position, rotation);
        }

        static T Clone<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // Any other Object is copied shallowly with MemberwiseClone, so its reference
                // fields share data with the original, whereas Unity's Instantiate copies such
                // objects through its serializer.
                Object copy = (Object)original.MemberwiseClone();
                copy.id = ++lastId;
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            root.name = src.name + "(Clone)";
            Transform t = root.transform;
            if (parent == null)
            {
                t.localPosition = placed ? position : src.transform.position;
                t.localRotation = placed ? rotation : src.transform.rotation;
            }
            foreach (GameObject g in root.Tree(true))
            {
                g.asset = false;
            }
            t.Attach(parent);
            root.Refresh();
            return (T)map[original];
        }

        // The copy is built outside the scene (as an asset) so nothing wakes before its fields are set.
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name, true) { self = src.self, layer = src.layer };
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.comps)
            {
                if (!(c is Transform))
                {
                    map[c] = g.Attach(c.GetType());
                }
            }
            foreach (Transform k in src.transform.kids)
            {
                CloneTree(k.gameObject, map).transform.Attach(g.transform);
            }
            return g;
        }

        static readonly object Skip = new object();
        static readonly Dictionary<Type, List<FieldInfo>> serialFields = new Dictionary<Type, List<FieldInfo>>();

        // Public and [SerializeField] fields, as the engine's serializer sees them.
        static List<FieldInfo> SerialFields(Type type)
        {
            if (!serialFields.TryGetValue(type, out List<FieldInfo> list))
            {
                list = new List<FieldInfo>();
                for (Type t = type; t != null; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)))
                        {
                            list.Add(f);
                        }
                    }
                }
                serialFields[type] = list;
            }
            return list;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerialFields(src.GetType()))
            {
                object v = CopyValue(f.GetValue(src), f.FieldType, map);
                if (v != Skip)
                {
                    f.SetValue(dst, v);
                }
            }
        }

        static object CopyValue(object v, Type t, Dictionary<Object, Object> map)
        {
            if (typeof(Object).IsAssignableFrom(t))
            {
                return v is Object o && map.TryGetValue(o, out Object clone) ? clone : v;
            }
            if (t.IsValueType || t == typeof(string))
            {
                return v;
            }
            // Nested lists and arrays of arrays are copied here, though Unity's serializer does
            // not serialize them.
            Type e = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (e == null && (!t.IsDefined(typeof(SerializableAttribute), false) || t == typeof(object) || typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract))
            {
                return Skip;
            }
            if (e != null && CopyValue(null, e, map) == Skip)
            {
                return Skip;
            }
            if (v == null)
            {
                // A null field of a serializable class stays null in the copy, while Unity's
                // serializer, outside SerializeReference, gives it a new default instance.
                return null;
            }
            if (e == null)
            {
                object copy = Activator.CreateInstance(t, true);
                CopyFields(v, copy, map);
                return copy;
            }
            IList from = (IList)v;
            IList to = t.IsArray ? Array.CreateInstance(e, from.Count) : (IList)Activator.CreateInstance(t);
            for (int i = 0; i < from.Count; i++)
            {
                object x = CopyValue(from[i], e, map);
                if (t.IsArray)
                {
                    to[i] = x;
                }
                else
                {
                    to.Add(x);
                }
            }
            return to;
        }

        internal static List<GameObject> Collect(bool inactive)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform r in EngineHost.roots)
            {
                r.gameObject.Walk(inactive, list);
            }
            return list;
        }

        // Scene objects and their components, depth first in sibling order; inactive ones too when asked.
        internal static T[] FindAll<T>(bool inactive) where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject g in Collect(inactive))
            {
                if (g is T t)
                {
                    found.Add(t);
                }
                foreach (Component c in g.comps)
                {
                    if (c is T tc)
                    {
                        found.Add(tc);
                    }
                }
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        // Objects and components on active scene objects.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only game objects and components are found, in depth-first order, while Unity also
            // returns other loaded objects such as ScriptableObject instances and promises no
            // order.
            return FindAll<T>(false);
        }
    }
}
