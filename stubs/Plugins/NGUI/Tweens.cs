// Stands in for the NGUI plug-in: UITweener and the Tween* components, run on the engine's frame clock, and the typewriter.
using System;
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
        BounceIn,
        BounceOut,
    }

    public static UITweener current;

    public Style style = Style.Once;
    public Method method = Method.Linear;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public float duration = 1f;
    public float delay;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mDelayLeft;
    float mFactor;
    float mDirection = 1f;

    // Runs the tween one frame: waits out the delay, then moves the factor by deltaTime / duration.
    protected virtual void Update()
    {
        // This stub always uses scaled game time, while NGUI's tweener has an ignoreTimeScale
        // option, on by default, that runs it on unscaled time.
        float dt = Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f)
            {
                return;
            }
            dt = -mDelayLeft;
        }
        mFactor += duration > 0f ? mDirection * dt / duration : mDirection * 1000f;
        if (style == Style.Loop)
        {
            if (mFactor > 1f)
            {
                mFactor -= (float)Math.Floor(mFactor);
            }
            else if (mFactor < 0f)
            {
                mFactor += (float)Math.Ceiling(-mFactor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - (float)Math.Floor(mFactor));
                mDirection = -mDirection;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= (float)Math.Floor(mFactor);
                mDirection = -mDirection;
            }
        }
        if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = mDirection > 0f ? 1f : 0f;
            Sample(mFactor, true);
            enabled = false;
            UITweener prev = current;
            current = this;
            EventDelegate.Execute(onFinished);
            current = prev;
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = factor < 0f ? 0f : factor > 1f ? 1f : factor;
        switch (method)
        {
            case Method.EaseIn:
                val = 1f - (float)Math.Sin(0.5f * Math.PI * (1f - val));
                break;
            case Method.EaseOut:
                val = (float)Math.Sin(0.5f * Math.PI * val);
                break;
            case Method.EaseInOut:
                val = val - (float)(Math.Sin(2.0 * Math.PI * val) / (2.0 * Math.PI));
                break;
            case Method.BounceIn:
                val = Bounce(val);
                break;
            case Method.BounceOut:
                val = 1f - Bounce(1f - val);
                break;
        }
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
    }

    static float Bounce(float val)
    {
        if (val < 1f / 2.75f)
        {
            return 7.5625f * val * val;
        }
        if (val < 2f / 2.75f)
        {
            val -= 1.5f / 2.75f;
            return 7.5625f * val * val + 0.75f;
        }
        if (val < 2.5f / 2.75f)
        {
            val -= 2.25f / 2.75f;
            return 7.5625f * val * val + 0.9375f;
        }
        val -= 2.625f / 2.75f;
        return 7.5625f * val * val + 0.984375f;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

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

    // Back to the start of the current direction (from when forward, to when reversed), delay included.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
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

    public void RemoveOnFinished(EventDelegate del)
    {
        onFinished.Remove(del);
    }

    protected static float Lerp(float a, float b, float t)
    {
        return a + (b - a) * t;
    }

    protected static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return a + (b - a) * t;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1f, 1f, 1f);
    public Vector3 to = new Vector3(1f, 1f, 1f);

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = Lerp(from, to, factor);
    }
}

// Euler angles in degrees, interpolated per axis.
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(Lerp(from, to, factor));
    }
}

// Fades the widget or panel on this object.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null)
        {
            rect.alpha = Lerp(from, to, factor);
        }
    }
}

public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.height = (int)Math.Round(Lerp(from, to, factor));
        }
    }
}

// Moves this object's local position, rotation and scale from one transform's to another's.
public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null)
        {
            return;
        }
        Transform a = from != null ? from : transform;
        transform.localPosition = Lerp(a.localPosition, to.localPosition, factor);
        transform.localScale = Lerp(a.localScale, to.localScale, factor);
        transform.localRotation = Quaternion.Lerp(a.localRotation, to.localRotation, factor);
    }
}

// Counts the label on this object from one number to another, shown as a whole number.
public class TweenText : UITweener
{
    public double from;
    public double to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null)
        {
            label.text = ((long)Math.Round(from + (to - from) * factor)).ToString();
        }
    }
}

// Types the label's text out a few characters a second from when it is enabled, then runs onFinished.
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    UILabel mLabel;
    string mFullText = "";
    float mTime;
    bool mActive;

    protected virtual void OnEnable()
    {
        mLabel = GetComponent<UILabel>();
        mFullText = mLabel != null ? mLabel.text ?? "" : "";
        mTime = 0f;
        mActive = true;
        if (mLabel != null)
        {
            mLabel.text = "";
        }
    }

    protected virtual void Update()
    {
        if (!mActive)
        {
            return;
        }
        mTime += Time.deltaTime;
        int count = (int)(mTime * charsPerSecond);
        if (count >= mFullText.Length)
        {
            Finish();
        }
        else if (mLabel != null)
        {
            // This stub cuts the text by raw characters, so NGUI colour codes such as [ff0000]
            // appear half typed, while NGUI's typewriter skips over such symbols.
            mLabel.text = mFullText.Substring(0, count);
        }
    }

    public void Finish()
    {
        if (!mActive)
        {
            return;
        }
        mActive = false;
        if (mLabel != null)
        {
            mLabel.text = mFullText;
        }
        EventDelegate.Execute(onFinished);
    }
}
