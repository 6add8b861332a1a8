// Stand-in for NGUI (modified): UITweener, the base of the Tween* components, with the trigger type and
// group by which the game picks the tweens of a screen. An enabled tweener plays in Update, after its
// delay, for `duration` seconds of unscaled time (UI tweens run while the game is paused with
// timeScale 0); the curve shapes the factor; Once ends by disabling itself and running onFinished.
using System.Collections.Generic;
using UnityEngine;

public enum TweentriggerType
{
    NON,
    _selected,
    _unSelect,
    _onOpen,
    _onRefresh,
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public TweentriggerType triggerType = TweentriggerType.NON;
    public int triggerGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    float mDirection = 1f;
    float mDelayLeft;
    bool mStarted;

    protected abstract void OnUpdate(float factor);

    void Update()
    {
        float delta = Time.unscaledDeltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            delta = -mDelayLeft;
            mDelayLeft = 0f;
        }

        mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
        bool finished = false;
        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 2f - mFactor;
                mDirection = -mDirection;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mDirection = -mDirection;
            }
        }
        else if (mFactor >= 1f || mFactor <= 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            finished = true;
        }

        Sample(mFactor);
        if (finished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    void Sample(float factor)
    {
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(factor) : factor);
    }

    public void Play()
    {
        Play(true);
    }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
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

    // Back to the start of the current direction (the end when it plays in reverse), delay included,
    // and shows the start value at once.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor);
    }

    // As ResetToBeginning(); `forward` first turns the tween to play forward, from its `from` value.
    public void ResetToBeginning(bool forward)
    {
        if (forward) mDirection = 1f;
        ResetToBeginning();
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        onFinished.Add(new EventDelegate(del));
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        onFinished.Add(new EventDelegate(del));
    }
}
