// Stand-in for NGUI's tweens: UITweener, TweenAlpha, AnimationOrTween.Direction, SpringPosition and RealTime.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

public static class RealTime
{
    // Frame time not scaled by Time.timeScale.
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

// While enabled it waits out its delay, then moves tweenFactor over duration seconds in the direction
// it plays; at the end it disables itself and runs onFinished.
public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    [SerializeField] float mFactor;
    [SerializeField] bool mForward = true;
    [System.NonSerialized] float mDelayLeft;
    [System.NonSerialized] bool mStarted;   // the delay starts again after a Play, a reset or an end

    public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }
    public AnimationOrTween.Direction direction
    {
        get { return mForward ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse; }
    }

    public void Play(bool forward)
    {
        mForward = forward;
        mStarted = false;
        enabled = true;
    }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    // Back to the start of the current direction (0 forward, 1 reverse), shown at once; the delay restarts.
    public void ResetToBeginning()
    {
        mFactor = mForward ? 0f : 1f;
        mStarted = false;
        Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }

    public void RemoveOnFinished(EventDelegate del) { onFinished.Remove(del); }

    void Update()
    {
        float dt = RealTime.deltaTime;
        if (!mStarted) { mStarted = true; mDelayLeft = delay; }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f) return;
            dt = -mDelayLeft;
            mDelayLeft = 0f;
        }
        float step = duration > 0f ? dt / duration : 1f;
        mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
        bool finished = mForward ? mFactor >= 1f : mFactor <= 0f;
        Sample(mFactor, finished);
        if (!finished) return;
        enabled = false;
        mStarted = false;
        EventDelegate.Execute(onFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
    public abstract void SetStartToCurrentValue();
    public abstract void SetEndToCurrentValue();

    // The tween of type T on go (added when missing), set to play forward from the start over duration.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.Play(true);
        return comp;
    }
}

// Fades the UIWidget or UIPanel on its object.
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    UIRect mRect;
    float mAlpha = 1f;   // kept when the object has no widget or panel

    public float value
    {
        get { if (mRect == null) mRect = GetComponent<UIRect>(); return mRect != null ? mRect.alpha : mAlpha; }
        set { if (mRect == null) mRect = GetComponent<UIRect>(); mAlpha = value; if (mRect != null) mRect.alpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }
    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

// Moves its object's local position towards target; nothing here adds one, so only its target is kept.
public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
}
