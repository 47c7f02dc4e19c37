// Stand-in for the DOTween tween plug-in (DG.Tweening), plain: tweens, sequences, settings and their updater.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, OutExpo, OutBack, Flash }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal Object target;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, relative, started, killed, inSequence;
        internal int loops = 1, loopsDone, frame;
        internal LoopType loopType;
        internal TweenCallback onStart, onComplete;

        internal Tween(bool register)
        {
            if (register)
            {
                TweenUpdater.Add(this);
            }
        }

        /// <summary>
        /// Empty in this stub: tweens always run forward from the frame after they are made. In
        /// DOTween, PlayForward resumes a paused tween or turns a backwards one forwards.
        /// </summary>
        public void PlayForward()
        {
        }

        /// <summary>
        /// This stub's Kill has no complete flag and only marks the tween, which the updater drops
        /// on its next pass. DOTween's Kill(true) first jumps the tween to its end and fires
        /// onComplete.
        /// </summary>
        public void Kill()
        {
            killed = true;
        }

        // Runs dt more seconds; returns the time left over once the tween has completed, else -1.
        internal float Advance(float dt)
        {
            if (!ReferenceEquals(target, null) && target == null)
            {
                killed = true;
                return -1;
            }
            if (!started)
            {
                started = true;
                Begin();
                Call(onStart);
            }
            while (!killed)
            {
                float left = Step(dt);
                if (left < 0)
                {
                    return -1;
                }
                if (++loopsDone == loops)
                {
                    Call(onComplete);
                    return left;
                }
                if (loops < 0 && left == dt)
                {
                    return -1; // a loop of no length repeats forever: nothing more to do this frame
                }
                Restart();
                dt = left;
            }
            return -1;
        }

        internal virtual void Begin()
        {
        }

        internal abstract float Step(float dt);

        internal abstract void Restart();

        // Callbacks that throw are logged and the tween goes on, as the plug-in's safe mode does.
        static void Call(TweenCallback callback)
        {
            if (callback != null)
            {
                EngineHost.Guard(() => callback());
            }
        }
    }

    public class Tweener : Tween
    {
        readonly float duration;
        readonly Action<Tweener> begin;
        readonly Action<float> apply;
        float position;

        internal Tweener(Object target, float duration, Action<Tweener> begin, Action<float> apply, bool register = true) : base(register)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        internal override void Begin()
        {
            begin?.Invoke(this);
        }

        internal override float Step(float dt)
        {
            position += dt;
            float t = position >= duration ? 1 : position / duration;
            if (loopType == LoopType.Yoyo && loopsDone % 2 == 1)
            {
                t = 1 - t;
            }
            apply?.Invoke(t <= 0 ? 0 : t >= 1 ? 1 : Evaluate(ease, t));
            return position >= duration ? position - duration : -1;
        }

        internal override void Restart()
        {
            position = 0;
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad: return t * (2 - t);
                case Ease.OutExpo: return 1 - (float)Math.Pow(2, -10 * t);
                case Ease.OutBack: t -= 1; return t * t * (2.70158f * t + 1.70158f) + 1;
                // Ease.Flash reaches this default case and runs linearly in this stub, unlike
                // DOTween, which gives Flash its own curve.
                default: return t;
            }
        }
    }

    // Children play one after another and only through the sequence; the sequence's ease is not applied.
    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        int index;

        internal Sequence() : base(true)
        {
        }

        public Sequence Append(Tween t)
        {
            if (t != null)
            {
                t.inSequence = true;
                items.Add(t);
            }
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            return Append(new Tweener(null, interval, null, null, false));
        }

        internal override float Step(float dt)
        {
            for (; index < items.Count; index++)
            {
                dt = items[index].Advance(dt);
                if (items[index].killed)
                {
                    killed = true; // a child lost its target: the whole sequence is dropped
                }
                if (dt < 0)
                {
                    return -1;
                }
            }
            return dt;
        }

        internal override void Restart()
        {
            index = 0;
            foreach (Tween t in items)
            {
                t.loopsDone = 0;
                t.Restart();
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tweener(null, delay, null, null) { onComplete = callback, unscaled = ignoreTimeScale };
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>
        /// Does nothing in this stub, since every tween is already running. In DOTween, Play starts
        /// or resumes a paused tween.
        /// </summary>
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }
    }

    // The hidden behaviour that advances every tween; its list dies with it (EngineHost.Reset).
    internal class TweenUpdater : MonoBehaviour
    {
        static TweenUpdater current;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (current == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                current = go.AddComponent<TweenUpdater>();
            }
            t.frame = Time.frameCount;
            current.tweens.Add(t);
        }

        // A tween starts on the frame after it was made; tweens made during this pass wait for the next.
        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed && !t.inSequence && t.frame != Time.frameCount
                    && t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime) >= 0)
                {
                    t.killed = true;
                }
            }
            tweens.RemoveAll(t => t.killed || t.inSequence);
        }
    }
}
