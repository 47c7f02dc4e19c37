// Stand-in for the DOTween tween plug-in (DG.Tweening), plain: the DO shortcuts on engine objects.
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 end, float duration)
        {
            return To(t, duration, V(end), () => V(t.position), a => t.position = V(a));
        }

        public static Tweener DOMoveX(this Transform t, float end, float duration)
        {
            return To(t, duration, new[] { end }, () => new[] { t.position.x }, a => t.position = new Vector3(a[0], t.position.y, t.position.z));
        }

        public static Tweener DOMoveY(this Transform t, float end, float duration)
        {
            return To(t, duration, new[] { end }, () => new[] { t.position.y }, a => t.position = new Vector3(t.position.x, a[0], t.position.z));
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            return To(t, duration, V(end), () => V(t.localScale), a => t.localScale = V(a));
        }

        public static Tweener DOScale(this Transform t, float end, float duration)
        {
            return t.DOScale(new Vector3(end, end, end), duration);
        }

        public static Tweener DOFade(this Image image, float end, float duration)
        {
            return To(image, duration, new[] { end }, () => new[] { image.color.a }, a =>
            {
                Color c = image.color;
                c.a = a[0];
                image.color = c;
            });
        }

        public static Tweener DOFade(this CanvasGroup group, float end, float duration)
        {
            return To(group, duration, new[] { end }, () => new[] { group.alpha }, a => group.alpha = a[0]);
        }

        public static Tweener DOColor(this Material m, Color end, float duration)
        {
            return To(m, duration, C(end), () => C(m.color), a => m.color = C(a));
        }

        public static Tweener DOColor(this Material m, Color end, string property, float duration)
        {
            return To(m, duration, C(end), () => C(m.GetColor(property)), a => m.SetColor(property, C(a)));
        }

        // Shakes the local position through vibrato-per-second random points that shrink to the start.
        // The randomness angle is not modelled: every point's direction is random.
        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            Vector3 from = Vector3.zero;
            Vector3[] points = null;
            Tweener tween = new Tweener(t, duration, _ =>
            {
                from = t.localPosition;
                points = new Vector3[Math.Max(2, (int)(vibrato * duration)) + 1];
                for (int i = 1; i < points.Length - 1; i++)
                {
                    float s = strength * (1 - (float)i / (points.Length - 1));
                    points[i] = new Vector3(Random.Range(-s, s), Random.Range(-s, s), Random.Range(-s, s));
                }
            }, k =>
            {
                float f = k * (points.Length - 1);
                int i = Math.Min((int)f, points.Length - 2);
                Vector3 p = from + points[i] + (points[i + 1] - points[i]) * (f - i);
                t.localPosition = snapping ? new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z)) : p;
            });
            return tween.SetEase(Ease.Linear);
        }

        // Values go through float arrays so one tween type serves positions, scales, alphas and colours.
        static Tweener To(Object target, float duration, float[] end, Func<float[]> get, Action<float[]> set)
        {
            float[] from = null, to = null, now = new float[end.Length];
            return new Tweener(target, duration, tween =>
            {
                from = get();
                to = (float[])end.Clone();
                if (tween.relative)
                {
                    for (int i = 0; i < to.Length; i++)
                    {
                        to[i] += from[i];
                    }
                }
            }, k =>
            {
                for (int i = 0; i < now.Length; i++)
                {
                    now[i] = from[i] + (to[i] - from[i]) * k;
                }
                set(now);
            });
        }

        static float[] V(Vector3 v)
        {
            return new[] { v.x, v.y, v.z };
        }

        static Vector3 V(float[] a)
        {
            return new Vector3(a[0], a[1], a[2]);
        }

        static float[] C(Color c)
        {
            return new[] { c.r, c.g, c.b, c.a };
        }

        static Color C(float[] a)
        {
            return new Color(a[0], a[1], a[2], a[3]);
        }
    }
}
