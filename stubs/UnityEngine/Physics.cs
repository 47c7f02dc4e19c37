// Stand-in for the game engine's UnityEngine API (plain, not an engine): colliders, rigidbodies, line casts and the physics step.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        internal bool Live => this != null && enabled && gameObject.activeInHierarchy;

        internal Rigidbody Body => GetComponentInParent<Rigidbody>();

        // World axis-aligned box; a plain collider is the point at its transform.
        internal virtual void Box(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        // The box turned with its transform, then bounded along the world axes.
        internal override void Box(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            Quaternion q = transform.rotation;
            Vector3 c = transform.TransformPoint(center);
            Vector3 x = q * new Vector3(size.x * s.x * 0.5f, 0, 0);
            Vector3 y = q * new Vector3(0, size.y * s.y * 0.5f, 0);
            Vector3 z = q * new Vector3(0, 0, size.z * s.z * 0.5f);
            Vector3 h = new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x),
                Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z));
            min = c - h;
            max = c + h;
        }
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Unity's SimpleMove also applies gravity and returns whether the controller is grounded;
        /// this stub applies no gravity and always returns true.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime);
            return true;
        }

        /// <summary>
        /// This moves straight through colliders and returns nothing, unlike Unity's Move, which
        /// slides along collisions and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position += motion;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic;
        Vector3 force;

        public void AddForce(Vector3 f)
        {
            force += f;
        }

        /// <summary>
        /// Only added forces change the velocity here, while a Unity Rigidbody also falls under
        /// gravity by default.
        /// </summary>
        internal void Step(float dt, List<BoxCollider> ground)
        {
            Vector3 push = force;
            force = Vector3.zero;
            if (isKinematic)
            {
                return;
            }
            velocity += push / mass * dt;
            Vector3 min, max, gmin, gmax;
            Bounds(out min, out max);
            float before = min.y;
            transform.position += velocity * dt;
            // Ground: a body that came down onto a fixed box from above stays on its top.
            Bounds(out min, out max);
            float lift = 0;
            foreach (BoxCollider g in ground)
            {
                g.Box(out gmin, out gmax);
                if (min.x < gmax.x && max.x > gmin.x && min.z < gmax.z && max.z > gmin.z
                    && before >= gmax.y - 0.01f && min.y < gmax.y)
                {
                    lift = Mathf.Max(lift, gmax.y - min.y);
                }
            }
            if (lift > 0)
            {
                transform.position += new Vector3(0, lift, 0);
                if (velocity.y < 0)
                {
                    velocity.y = 0;
                }
            }
        }

        // Union of the body's own solid colliders, or its position when it has none.
        void Bounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
            bool any = false;
            foreach (Collider c in GetComponentsInChildren<Collider>())
            {
                Vector3 cmin, cmax;
                if (c.isTrigger || !c.enabled || c.Body != this)
                {
                    continue;
                }
                c.Box(out cmin, out cmax);
                min = any ? Vector3.Min(min, cmin) : cmin;
                max = any ? Vector3.Max(max, cmax) : cmax;
                any = true;
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = -5;
        static readonly List<(Collider a, Collider b)> touching = new List<(Collider a, Collider b)>();

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Linecast(start, end, out hit, layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask = DefaultRaycastLayers)
        {
            hit = new RaycastHit();
            Vector3 d = end - start;
            float best = 2;
            // Only BoxColliders can be hit and triggers are always skipped, while Unity's Linecast
            // hits any collider type and, by default, triggers as well.
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (box.isTrigger || !box.Live || (layerMask & (1 << box.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector3 min, max;
                box.Box(out min, out max);
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    if (Mathf.Abs(d[i]) < 1e-9f)
                    {
                        if (start[i] < min[i] || start[i] > max[i])
                        {
                            exit = float.NegativeInfinity;
                        }
                        continue;
                    }
                    float t1 = (min[i] - start[i]) / d[i], t2 = (max[i] - start[i]) / d[i];
                    enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                    exit = Mathf.Min(exit, Mathf.Max(t1, t2));
                }
                // A box holding the start point is not hit, as in the engine.
                if (enter <= exit && enter >= 0 && enter <= 1 && enter < best)
                {
                    best = enter;
                    hit.collider = box;
                }
            }
            if (hit.collider == null)
            {
                return false;
            }
            hit.point = start + d * best;
            hit.distance = d.magnitude * best;
            return true;
        }

        internal static void Step(float dt)
        {
            List<Collider> live = new List<Collider>();
            List<Rigidbody> owner = new List<Rigidbody>();
            List<BoxCollider> ground = new List<BoxCollider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.Live)
                {
                    live.Add(c);
                    owner.Add(c.Body);
                    if (!c.isTrigger && c is BoxCollider box && owner[owner.Count - 1] == null)
                    {
                        ground.Add(box);
                    }
                }
            }
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.Step(dt, ground);
            }
            // Triggers: each trigger against every other live collider of another object and body.
            List<(Collider a, Collider b)> now = new List<(Collider a, Collider b)>();
            // Unlike Unity, trigger messages here need no Rigidbody on either collider, and
            // OnTriggerStay is never sent.
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = 0; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (!a.isTrigger || (b.isTrigger && j <= i) || a.gameObject == b.gameObject
                        || (owner[i] != null && owner[i] == owner[j]) || !Overlap(a, b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Send(a, "OnTriggerEnter", b);
                        Send(b, "OnTriggerEnter", a);
                    }
                }
            }
            foreach ((Collider a, Collider b) pair in touching)
            {
                if (!now.Contains(pair))
                {
                    Send(pair.a, "OnTriggerExit", pair.b);
                    Send(pair.b, "OnTriggerExit", pair.a);
                }
            }
            touching.Clear();
            touching.AddRange(now);
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin, amax, bmin, bmax;
            a.Box(out amin, out amax);
            b.Box(out bmin, out bmax);
            return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y
                && amin.z < bmax.z && amax.z > bmin.z;
        }

        // To the collider's object and, when it is another one, to its body's object (SendMessage skips dead and inactive ones).
        static void Send(Collider to, string message, Collider other)
        {
            to.gameObject.SendMessage(message, other);
            Rigidbody body = to.Body;
            if (body != null && body.gameObject != to.gameObject)
            {
                body.gameObject.SendMessage(message, other);
            }
        }
    }
}
