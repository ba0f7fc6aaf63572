// Stand-in for NGUI's UITweener: a tween that advances each frame of the engine stand-in and runs its onFinished list at the end (written from its callers in src/).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public static UITweener current;

    public Method method;
    public Style style;
    public AnimationCurve animationCurve;
    public float delay;
    public float duration = 1f;
    public bool steeperCurves;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    float mWait;
    int mDir = 1;
    bool mStarted;

    // Driven by the engine stand-in's frame loop while the component is enabled.
    protected virtual void Update()
    {
        float dt = Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mWait = delay;
        }
        if (mWait > 0f)
        {
            mWait -= dt;
            if (mWait > 0f)
            {
                return;
            }
            dt = -mWait;
        }
        mFactor += (duration > 0f ? dt / duration : 1f) * mDir;
        if (style == Style.Loop && mFactor > 1f)
        {
            mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDir = -mDir;
        }
        if (style == Style.Once && (mDir > 0 ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            UITweener before = current;
            current = this;
            EventDelegate.Execute(onFinished);
            current = before;
            return;
        }
        Sample(mFactor, false);
    }

    void Sample(float factor, bool isFinished)
    {
        float v = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn:
                // The eases here are powers of the factor (squared, or to the fourth power with
                // steeperCurves) plus a smoothstep for EaseInOut, while NGUI's own UITweener
                // builds them from sine curves, so values partway through a tween differ.
                v = steeperCurves ? v * v * v * v : v * v;
                break;
            case Method.EaseOut:
                float u = (1f - v) * (1f - v);
                v = 1f - (steeperCurves ? u * u : u);
                break;
            case Method.EaseInOut:
                v = v * v * (3f - 2f * v);
                break;
        }
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(v) : v, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play(bool forward = true)
    {
        // Unlike NGUI, which resets the start only of a tween that was disabled and samples at
        // once, this makes every call wait out the delay again and samples first on the next
        // Update.
        mDir = forward ? 1 : -1;
        mStarted = false;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDir < 0 ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, del);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    public virtual void SetStartToCurrentValue()
    {
    }

    public virtual void SetEndToCurrentValue()
    {
    }

    // The tween of type T on go (added if missing), set to play once from its start over duration.
    // A duration of 0 or less jumps to the end at once.
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.style = Style.Once;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDir = 1;
        comp.mStarted = false;
        comp.enabled = true;
        return comp;
    }

    protected void EndIfInstant()
    {
        if (duration <= 0f)
        {
            Sample(1f, true);
            enabled = false;
        }
    }
}
