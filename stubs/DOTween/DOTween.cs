// Stands in for DOTween's static DOTween class and its extension methods (namespace DG.Tweening): the tweens
// playing on their own are updated once a frame by the engine's clock (Engine.LateTick); the Transform
// shortcuts (DOScale, DOLocalMoveY, DORotate, DOShakePosition), ToAlpha, and the settings (SetEase, SetLoops,
// SetRelative, SetAutoKill, OnComplete, OnKill).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.LateTick += Update;
            Engine.Resetting += tweens.Clear;
        }

        internal static void Add(Tween t)
        {
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !t.playing || t.parent != null) continue;
                if (t is Tweener tw && tw.TargetGone) t.Kill();
                else t.Advance(Time.deltaTime);
            }
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>Fades the alpha of the colour behind getter/setter to endValue.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            float from = 0f, to = 0f;
            Tweener tw = null;
            tw = new Tweener(null, duration, () =>
            {
                from = getter().a;
                to = tw.isRelative ? from + endValue : endValue;
            }, k =>
            {
                Color c = getter();
                c.a = from + (to - from) * k;
                setter(c);
            });
            return tw;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            Vector3 from = Vector3.zero, to = Vector3.zero;
            Tweener tw = null;
            tw = new Tweener(target, duration, () =>
            {
                from = get();
                to = tw.isRelative ? from + end : end;
            }, k => set(from + (to - from) * k));
            return tw;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => new Vector3(0f, target.localPosition.y, 0f), v =>
            {
                Vector3 p = target.localPosition;
                p.y = snapping ? Mathf.Round(v.y) : v.y;
                target.localPosition = p;
            }, new Vector3(0f, endValue, 0f));
        }

        /// <summary>Rotates to endValue (Euler angles); FastBeyond360 turns the whole way, Fast the short way.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero, to = Vector3.zero;
            Tweener tw = null;
            tw = new Tweener(target, duration, () =>
            {
                from = target.eulerAngles;
                to = tw.isRelative ? from + endValue : endValue;
                if (mode == RotateMode.Fast) to = from + new Vector3(Short(to.x - from.x), Short(to.y - from.y), Short(to.z - from.z));
            }, k => target.eulerAngles = from + (to - from) * k);
            return tw;
        }

        static float Short(float d)
        {
            d %= 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        /// <summary>Shakes the local position by up to strength (fading), vibrato times a second, then puts it back.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector3 from = Vector3.zero;
            int seed = Environment.TickCount;
            Tweener tw = new Tweener(target, duration, () => from = target.localPosition, k =>
            {
                if (k >= 1f || k <= 0f)
                {
                    target.localPosition = from;
                    return;
                }
                int step = (int)(k * Math.Max(1f, vibrato * duration));
                System.Random r = new System.Random(seed + step);
                float fade = fadeOut ? 1f - k : 1f;
                // The randomness argument is ignored here: each axis gets its own random offset
                // within strength, whereas DOTween varies the shake direction by up to randomness
                // degrees.
                Vector3 off = new Vector3(strength.x * (float)(r.NextDouble() * 2 - 1), strength.y * (float)(r.NextDouble() * 2 - 1), strength.z * (float)(r.NextDouble() * 2 - 1)) * fade;
                if (snapping) off = new Vector3(Mathf.Round(off.x), Mathf.Round(off.y), Mathf.Round(off.z));
                target.localPosition = from + off;
            });
            tw.ease = Ease.Linear;
            return tw;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>loops -1 = for ever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        /// <summary>The end value counts from the start value.</summary>
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.isRelative = isRelative;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }
    }
}
