// Stands in for NGUI's tweens: UITweener moves a value from "from" to "to" over its duration, one step per
// Update, and when a Once play ends disables itself and runs onFinished (over a copy of the list; handlers stay
// across plays and Begin). TweenAlpha, TweenPosition, TweenRotation, TweenScale, TweenTransform, TweenVolume.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    double mStartTime;
    float mDuration;
    float mAmountPerDelta = 1000f;
    float mFactor;

    float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    void Update()
    {
        // Update reads scaled time, so Time.timeScale 0 freezes tweens here, while NGUI's tweens
        // default to ignoreTimeScale and keep moving on unscaled time.
        double time = Time.timeAsDouble;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime - 1e-6) return;
        mFactor += amountPerDelta * Time.deltaTime;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.FloorToInt(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.FloorToInt(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.FloorToInt(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }
        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
        else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
        else if (method == Method.EaseInOut) val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
        // The eased value goes straight to OnUpdate, whereas NGUI then maps it through the tween's
        // animationCurve; this stub has no such curve, and no BounceIn or BounceOut methods.
        OnUpdate(val, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void AddOnFinished(EventDelegate del)
    {
        EventDelegate.Add(onFinished, del);
    }

    public void RemoveOnFinished(EventDelegate del)
    {
        onFinished.Remove(del);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    /// <summary>Starts playing from the current factor; it moves on later updates.</summary>
    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        // NGUI's Play ends by calling Update, so it samples the first step at once; here nothing
        // moves until the next frame.
        if (!enabled)
        {
            enabled = true;
            mStarted = false;
        }
    }

    /// <summary>Back to the start of the play's direction, with the delay re-armed.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    /// <summary>The tween of type T on go (added when missing), restarted for duration; 0 or less jumps to the end.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        // Begin here keeps delay and every onFinished handler, while NGUI's Begin sets delay to 0
        // and clears onFinished.
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }

    /// <summary>For Begin with no duration: at the end now, finished on the next update.</summary>
    protected void JumpToEnd()
    {
        // With a duration of 0 or less, NGUI's Begin samples the end and disables the tween at
        // once without running onFinished; here the tween stays enabled, and its next Update runs
        // onFinished.
        mFactor = 1f;
        Sample(1f, false);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    /// <summary>The alpha of the widget (or panel) on this object.</summary>
    public float value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p.alpha : 1f;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.alpha = value;
            UIPanel p = GetComponent<UIPanel>();
            if (p != null) p.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f) comp.JumpToEnd();
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        if (duration <= 0f) comp.JumpToEnd();
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(from, to, factor));
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        if (duration <= 0f) comp.JumpToEnd();
        return comp;
    }
}

public class TweenTransform : UITweener
{
    [NoWire]
    public Transform from;
    [NoWire]
    public Transform to;

    bool captured;
    Vector3 mPos, mScale;
    Quaternion mRot;

    /// <summary>Moves this object's position, rotation and scale between from's and to's (from = its own start when unset).</summary>
    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null) return;
        Transform t = transform;
        if (!captured)
        {
            captured = true;
            mPos = t.position;
            mRot = t.rotation;
            mScale = t.localScale;
        }
        Vector3 pos = from != null ? from.position : mPos;
        Vector3 scale = from != null ? from.localScale : mScale;
        Quaternion rot = from != null ? from.rotation : mRot;
        t.position = pos * (1f - factor) + to.position * factor;
        t.localScale = scale * (1f - factor) + to.localScale * factor;
        t.rotation = Quaternion.Slerp(rot, to.rotation, factor);
    }
}

public class TweenVolume : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get
        {
            AudioSource s = GetComponent<AudioSource>();
            return s != null ? s.volume : 0f;
        }
        set
        {
            AudioSource s = GetComponent<AudioSource>();
            if (s != null) s.volume = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenVolume Begin(GameObject go, float duration, float targetVolume)
    {
        TweenVolume comp = Begin<TweenVolume>(go, duration);
        comp.from = comp.value;
        comp.to = targetVolume;
        if (duration <= 0f) comp.JumpToEnd();
        return comp;
    }
}
