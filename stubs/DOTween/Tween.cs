// Stands in for DOTween's Tween, Tweener and Sequence (namespace DG.Tweening): a tween moves a value from its
// start (taken when it first updates) to its end over its duration, with ease and loops; a sequence places
// tweens and intervals on a timeline and plays them in order. Completion: OnComplete, then (auto-)kill, then OnKill.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        OutQuad,
    }

    public enum LoopType
    {
        Restart,
        Incremental,
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
    }

    public abstract class Tween
    {
        internal bool autoKill = true, isRelative, active = true, playing = true, complete, startedUp;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete, onKill;
        internal Sequence parent;
        internal float elapsed;

        protected Tween()
        {
            DOTween.Add(this);
        }

        /// <summary>The length of one loop.</summary>
        internal abstract float Duration { get; }

        internal abstract void Startup();

        /// <summary>Places the tween at time t (0..Duration) of loop number loop.</summary>
        internal abstract void ApplyTime(float t, int loop);

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : Duration * loops; }
        }

        internal void Goto(float time)
        {
            if (!startedUp)
            {
                startedUp = true;
                Startup();
            }
            elapsed = time;
            float d = Duration;
            int loop = d > 0f ? (int)(time / d) : 0;
            float t = time - loop * d;
            if (loops >= 0 && loop >= loops)
            {
                loop = Math.Max(loops - 1, 0);
                t = d;
            }
            ApplyTime(t, loop);
        }

        /// <summary>One update of a tween that plays on its own (not in a sequence).</summary>
        internal void Advance(float dt)
        {
            Goto(elapsed + dt);
            if (loops >= 0 && elapsed >= FullDuration - 1e-5f)
            {
                complete = true;
                playing = false;
                if (onComplete != null) onComplete();
                if (autoKill) Kill();
            }
        }

        /// <summary>Stops the tween for good and runs OnKill; nothing when it is dead already.</summary>
        public void Kill(bool complete = false)
        {
            if (!active) return;
            active = false;
            playing = false;
            DOTween.Remove(this);
            if (onKill != null) onKill();
        }

        /// <summary>Back to the start values and playing again.</summary>
        public void Restart(bool includeDelay = true)
        {
            if (!active) return;
            Rewind();
            complete = false;
            playing = true;
        }

        internal virtual void Rewind()
        {
            if (startedUp) Goto(0f);
            elapsed = 0f;
        }

        public void Pause()
        {
            playing = false;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float halfPi = (float)(Math.PI / 2);
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * halfPi);
                case Ease.OutSine: return (float)Math.Sin(t * halfPi);
                default: return -t * (t - 2f);
            }
        }
    }

    public sealed class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Action start;
        readonly Action<float> set;

        /// <summary>start takes the start value; set(k) places the value at k (0 = start, 1 = end, more for incremental loops).</summary>
        internal Tweener(UnityEngine.Object target, float duration, Action start, Action<float> set)
        {
            this.target = target;
            this.duration = duration;
            this.start = start;
            this.set = set;
        }

        internal bool TargetGone
        {
            get { return (object)target != null && target == null; }
        }

        internal override float Duration
        {
            get { return duration; }
        }

        internal override void Startup()
        {
            if (!TargetGone) start();
        }

        internal override void ApplyTime(float t, int loop)
        {
            if (TargetGone) return;
            float p = duration > 0f ? t / duration : 1f;
            float e = Evaluate(ease, p);
            set(loopType == LoopType.Incremental ? loop + e : e);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        float duration;
        float lastStart;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        internal override void Startup()
        {
        }

        /// <summary>Places each tween that has been reached at its own time; one that ends here completes (OnComplete).</summary>
        internal override void ApplyTime(float t, int loop)
        {
            foreach (KeyValuePair<float, Tween> item in items.ToArray())
            {
                float local = t - item.Key;
                Tween child = item.Value;
                if (local < 0f || !child.active) continue;
                float full = child.FullDuration;
                child.Goto(Math.Min(local, full));
                if (local >= full - 1e-5f && !child.complete)
                {
                    child.complete = true;
                    if (child.onComplete != null) child.onComplete();
                }
            }
        }

        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                Tween child = items[i].Value;
                if (child.startedUp) child.Rewind();
                child.complete = false;
            }
            elapsed = 0f;
        }

        void Insert(float at, Tween t)
        {
            if (t == null) return;
            DOTween.Remove(t);
            t.parent = this;
            items.Add(new KeyValuePair<float, Tween>(at, t));
            duration = Math.Max(duration, at + t.FullDuration);
        }

        /// <summary>Places t after everything already in the sequence.</summary>
        public Sequence Append(Tween t)
        {
            lastStart = duration;
            Insert(duration, t);
            return this;
        }

        /// <summary>Starts t together with the last Append or AppendInterval.</summary>
        public Sequence Join(Tween t)
        {
            Insert(lastStart, t);
            return this;
        }

        /// <summary>A gap at the end.</summary>
        public Sequence AppendInterval(float interval)
        {
            lastStart = duration;
            duration += interval;
            return this;
        }
    }
}
