// Stand-in for the game engine's UnityEngine API (plain, not an engine): components, behaviours and the MonoBehaviour lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal static GameObject nextOwner;

        // Made by AddComponent, so the owner is known from the constructor on.
        public Component()
        {
            // A component made with new rather than through Attach gets a null gameObject here;
            // Unity warns when a MonoBehaviour is made with new.
            gameObject = nextOwner;
            nextOwner = null;
        }

        public GameObject gameObject { get; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>(bool includeInactive = false) => gameObject.GetComponentInParent<T>(includeInactive);

        public void SendMessage(string methodName, object value = null) => Alive().gameObject.SendMessage(methodName, value);

        // No receiver is ever required here.
        public void SendMessage(string methodName, SendMessageOptions options) => Alive().gameObject.SendMessage(methodName);

        // A destroyed component throws when used, as in the engine.
        Component Alive() => destroyed ? throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.") : this;

        internal virtual void Dying()
        {
        }

        internal void Kill()
        {
            if (this is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + name + "'.");
                return;
            }
            dying = true;
            Dying();
            gameObject.comps.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    (this as MonoBehaviour)?.Refresh();
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, isOn, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        // Awake once the object is active; OnEnable/OnDisable as it turns on and off; coroutines end when it goes inactive.
        internal void Refresh()
        {
            if (destroyed || dying)
            {
                return;
            }
            if (!awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                Call("Awake");
            }
            bool on = enabled && gameObject.activeInHierarchy && !destroyed;
            if (on && !isOn)
            {
                isOn = true;
                if (!started)
                {
                    EngineHost.starts.Add(this);
                }
                Call("OnEnable");
            }
            else if (!on && isOn)
            {
                isOn = false;
                Call("OnDisable");
            }
            if (!gameObject.activeInHierarchy)
            {
                StopAllCoroutines();
            }
        }

        internal override void Dying()
        {
            if (isOn)
            {
                isOn = false;
                Call("OnDisable");
            }
            if (awoken)
            {
                Call("OnDestroy");
            }
            StopAllCoroutines();
        }

        internal void Call(string method, object arg = null)
        {
            EngineHost.Message m = EngineHost.Find(GetType(), method);
            if (m != null)
            {
                EngineHost.Guard(() => m.method.Invoke(this, m.arity == 1 ? new[] { arg } : null));
            }
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // Here a repeat rate of zero or less makes the call run only once, which is how Invoke
            // passes -1; Unity's InvokeRepeating throws for a rate that is not above a small
            // positive bound.
            EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, at = Time.now + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            EngineHost.invokes.RemoveAll(i => i.owner == this);
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }

        // Runs the first step at once, as the engine does.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this, body = routine };
            routines.Add(c);
            EngineHost.routines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine?.Finish();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                c.Finish();
            }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}
