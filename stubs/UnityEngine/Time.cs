// Stand-in for the game engine's UnityEngine API (plain, not an engine): time values, coroutines and yield instructions.
using System.Collections;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time => (float)now;
        public static float unscaledTime => (float)unscaledNow;
        public static float realtimeSinceStartup => (float)unscaledNow;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;

        // Due at the given scaled time, allowing for float steps that fall just short.
        internal static bool Due(double at) => at <= now + 1e-5;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal bool done;
        int frame;
        double at;
        Coroutine wait, waiter;

        internal bool Ready => !done && Time.frameCount >= frame && Time.Due(at) && (wait == null || wait.done);

        // One step; then waits for what it yielded: the next frame, some scaled seconds or another coroutine.
        internal void Step()
        {
            bool more = false;
            EngineHost.Guard(() => more = body.MoveNext());
            if (!more || done)
            {
                Finish();
                // The coroutine that yielded this one goes on in the same frame.
                if (waiter != null && !waiter.done)
                {
                    waiter.Step();
                }
                return;
            }
            object y = body.Current;
            frame = Time.frameCount + 1;
            at = 0;
            wait = y as Coroutine;
            if (y is WaitForSeconds w)
            {
                at = Time.now + w.seconds;
            }
            else if (y is IEnumerator nested)
            {
                wait = owner.StartCoroutine(nested);
            }
            if (wait != null)
            {
                frame = 0;
                wait.waiter = this;
            }
        }

        internal void Finish()
        {
            done = true;
            owner.routines.Remove(this);
        }
    }
}
