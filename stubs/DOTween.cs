// Stand-in for the DOTween tween plug-in (DG.Tweening): linear tweens advanced by the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutBounce,
        OutBack
    }

    public delegate void TweenCallback();

    public class Tweener
    {
        private const double Epsilon = 1e-5;
        private readonly UnityEngine.Object target;
        private readonly Func<Vector3> get;
        private readonly Action<Vector3> set;
        private readonly Vector3 end;
        private readonly bool[] axes;
        private readonly float duration;
        private readonly bool snapping;
        private bool begun;
        private Vector3 start;
        private double startTime;
        /// <summary>
        /// Real DOTween gives new tweens Ease.OutQuad by default, not Linear.
        /// </summary>
        internal Ease ease = Ease.Linear;
        private TweenCallback onComplete;

        internal Tweener(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, bool[] axes, float duration, bool snapping)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.end = end;
            this.axes = axes;
            this.duration = duration;
            this.snapping = snapping;
            startTime = StandIn.Engine.now;
            TweenEngine.active.Add(this);
        }

        // Kept only: the stand-in always moves linearly.
        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        // Returns true once the tween is over. Time counts from creation; the start value is read at the first update.
        internal bool Advance(double now)
        {
            if (target == null)
            {
                return true;
            }
            if (!begun)
            {
                begun = true;
                start = get();
            }
            double elapsed = now - startTime;
            bool done = duration <= 0 || elapsed + Epsilon >= duration;
            float k = done ? 1f : (float)(elapsed / duration);
            float[] from = { start.x, start.y, start.z }, to = { end.x, end.y, end.z };
            Vector3 current = get();
            float[] value = { current.x, current.y, current.z };
            for (int i = 0; i < 3; i++)
            {
                if (axes[i])
                {
                    value[i] = done ? to[i] : from[i] + (to[i] - from[i]) * k;
                    if (snapping && !done)
                    {
                        value[i] = (float)Math.Round(value[i]);
                    }
                }
            }
            set(new Vector3(value[0], value[1], value[2]));
            if (done && onComplete != null)
            {
                try
                {
                    onComplete();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
            }
            return done;
        }
    }

    public static class TweenShortcuts
    {
        private static readonly bool[] XYZ = { true, true, true }, XY = { true, true, false }, X = { true, false, false }, Y = { false, true, false };

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => target.position, v => target.position = v, endValue, XYZ, duration, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, XYZ, duration, false);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, 0, 0), X, duration, false);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v, new Vector3(0, endValue, 0), Y, duration, false);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Anchor(target, endValue, XY, duration, snapping);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Anchor(target, new Vector2(endValue, 0), X, duration, snapping);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Anchor(target, new Vector2(0, endValue), Y, duration, snapping);
        }

        private static Tweener Anchor(RectTransform target, Vector2 endValue, bool[] axes, float duration, bool snapping)
        {
            return new Tweener(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, axes, duration, snapping);
        }
    }

    internal static class TweenEngine
    {
        internal static readonly List<Tweener> active = new List<Tweener>();

        // Tweens made during this pass (e.g. in an OnComplete) get their first update next frame.
        internal static void Advance(double now)
        {
            foreach (Tweener t in active.ToArray())
            {
                if (t.Advance(now))
                {
                    active.Remove(t);
                }
            }
        }
    }
}
