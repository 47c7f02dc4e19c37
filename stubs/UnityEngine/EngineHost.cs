// Stand-in for the game engine's UnityEngine API (plain, not an engine): the frame loop, scene builders and level loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static List<Exception> Errors = new List<Exception>();

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object obj, double at)>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), Message> messages = new Dictionary<(Type, string), Message>();

        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float rate;
        }

        internal sealed class Message
        {
            public MethodInfo method;
            public int arity;
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.unscaledNow += deltaTime;
            while (starts.Count > 0)
            {
                MonoBehaviour[] due = starts.ToArray();
                starts.Clear();
                foreach (MonoBehaviour b in due)
                {
                    if (!b.started && b.isOn && !b.destroyed)
                    {
                        b.started = true;
                        b.Call("Start");
                    }
                }
            }
            if (Time.deltaTime > 0)
            {
                // FixedUpdate runs once per frame, with that frame's scaled delta, and is skipped
                // while timeScale is zero; Unity runs it zero or more times a frame on a fixed
                // timestep.
                Each("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Each("Update");
            RunInvokes();
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.Ready)
                {
                    c.Step();
                }
            }
            routines.RemoveAll(c => c.done);
            Each("LateUpdate");
            List<(Object obj, double at)> doomed = destroys.FindAll(d => Time.Due(d.at));
            destroys.RemoveAll(d => Time.Due(d.at));
            foreach ((Object obj, double at) d in doomed)
            {
                Object.DestroyNow(d.obj);
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (int n = (int)Math.Ceiling(seconds / deltaTime - 1e-3); n > 0; n--)
            {
                Frame(deltaTime);
            }
        }

        // Destroys everything (assets aside) and starts time over; builders stay registered.
        public static void Reset()
        {
            for (int pass = 0; pass < 5 && roots.Count > 0; pass++)
            {
                foreach (Transform r in roots.ToArray())
                {
                    Object.DestroyNow(r.gameObject);
                }
            }
            roots.Clear();
            behaviours.Clear();
            starts.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            Time.now = Time.unscaledNow = 0;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Errors.Clear();
            PlayerPrefs.DeleteAll();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && b.isOn && !b.destroyed)
                {
                    b.Call(message);
                }
            }
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => Time.Due(i.at)).OrderBy(i => i.at).ToArray())
            {
                if (!invokes.Contains(i))
                {
                    continue;
                }
                if (i.rate > 0)
                {
                    i.at += i.rate;
                }
                else
                {
                    invokes.Remove(i);
                }
                if (i.owner == null)
                {
                    invokes.Remove(i);
                    continue;
                }
                i.owner.Call(i.method);
            }
        }

        // Logged like the engine does, so the loop goes on; kept for tests.
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Errors.Add(e);
                Debug.LogError(e);
            }
        }

        // The most derived declaration of a message method, of any access, taking at most one argument.
        internal static Message Find(Type type, string name)
        {
            if (!messages.TryGetValue((type, name), out Message m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        int arity = mi.GetParameters().Length;
                        if (mi.Name == name && !mi.IsGenericMethodDefinition && arity <= 1 && (m == null || arity == 0))
                        {
                            m = new Message { method = mi, arity = arity };
                        }
                    }
                }
                messages[(type, name)] = m;
            }
            return m;
        }
    }

    public static class Application
    {
        // Drops every scene object not kept by DontDestroyOnLoad, then builds the level at once.
        public static void LoadLevel(string name)
        {
            if (!EngineHost.scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (Transform r in EngineHost.roots.ToArray())
            {
                if (!r.gameObject.keep)
                {
                    Object.DestroyNow(r.gameObject);
                }
            }
            // The old objects are destroyed and the new level is built within this call; Unity
            // completes a level load only in the next frame.
            build();
        }

        public static void LoadLevelAdditive(string name)
        {
            if (EngineHost.scenes.TryGetValue(name, out Action build))
            {
                build();
            }
            else
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
            }
        }
    }
}
