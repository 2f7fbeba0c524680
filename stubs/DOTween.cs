// Stand-in for DOTween (DG.Tweening): a small tween runner advanced by the engine's frame loop with
// scaled time. Tweens are linear, read their start value on their first frame and complete at
// their duration. A tween whose target object is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal bool killed;
        internal object target;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
        internal TweenCallback onUpdate, onComplete;

        /// <summary>
        /// Kill takes no complete flag here, unlike DOTween's Kill(bool complete = false), which
        /// can first jump the tween to its end and fire OnComplete.
        /// </summary>
        public void Kill() { killed = true; }

        /// <summary>Moves the tween dt seconds on; true when it is over.</summary>
        internal bool Advance(float dt)
        {
            if (killed || (target is UnityEngine.Object o && o == null)) return true;
            if (apply == null) apply = begin();
            elapsed += dt;
            // Progress is linear in time, so every tween here runs at an even speed, unlike
            // DOTween, whose default ease is OutQuad and slows toward the end.
            float t = duration <= 0 ? 1f : Math.Min(elapsed / duration, 1f);
            apply(t);
            if (onUpdate != null) onUpdate();
            if (t < 1f || killed) return killed;
            killed = true;
            if (onComplete != null) onComplete();
            return true;
        }
    }

    public sealed class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(null, duration, () =>
            {
                float start = getter();
                return t => setter(start + (endValue - start) * t);
            });
        }

        internal static Tweener Make(object target, float duration, Func<Action<float>> begin)
        {
            Tweener tw = new Tweener { target = target, duration = duration, begin = begin };
            lock (Engine.gate) tweens.Add(tw);
            return tw;
        }

        internal static void Advance(float dt)
        {
            foreach (Tween tw in tweens.ToArray())
            {
                bool over;
                try { over = tw.Advance(dt); }
                catch (Exception e) { Debug.LogException(e); over = true; }
                if (over) tweens.Remove(tw);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Turns to the Euler angles endValue by the shortest way for each axis.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, duration, () =>
            {
                Vector3 start = target.eulerAngles;
                Vector3 d = new Vector3(Wrap(endValue.x - start.x), Wrap(endValue.y - start.y), Wrap(endValue.z - start.z));
                return t => target.rotation = Quaternion.Euler(start + d * t);
            });
        }

        private static float Wrap(float a) { a %= 360f; return a > 180f ? a - 360f : a < -180f ? a + 360f : a; }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Make(target, duration, () =>
            {
                float start = target.alpha;
                return t => target.alpha = start + (endValue - start) * t;
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return DOTween.Make(target, duration, () =>
            {
                float start = target.anchoredPosition.x;
                return t => target.anchoredPosition = new Vector2(start + (endValue - start) * t, target.anchoredPosition.y);
            });
        }
    }
}
