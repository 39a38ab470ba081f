// Stand-in for NGUI's UITweener and its tweens, with the maker's changes (UITweener.ease, TweenAnchor,
// TweenStretch, TweenSliderProgress): each frame a tween moves its factor by the time passed over its duration,
// sets its value, and at the end of a Once tween disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// NGUI's Style also has Loop; this stub has only Once and PingPong.
    /// </summary>
    public enum Style { Once, PingPong }

    /// The maker's easing curves, named as DOTween names them.
    public enum Ease { Linear, InBounce }

    public Style style = Style.Once;
    public Ease ease = Ease.Linear;
    public AnimationCurve animationCurve;
    public bool ignoreTimeScale = true;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float mFactor;
    float mDirection = 1f;

    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

    public void SetEase(Ease e)
    {
        ease = e;
    }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        mFactor += duration > 0 ? mDirection * delta / duration : mDirection;
        bool finished = false;
        if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1f; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
        }
        else if (mFactor > 1f || mFactor < 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            finished = true;
        }
        Sample(mFactor, finished);
        if (!finished) return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    public void Sample(float factor, bool isFinished)
    {
        float t = Mathf.Clamp01(factor);
        if (animationCurve != null && animationCurve.length > 0) t = animationCurve.Evaluate(t);
        else if (ease == Ease.InBounce) t = 1f - Bounce(1f - t);
        OnUpdate(t, isFinished);
    }

    static float Bounce(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    public void Play()
    {
        mDirection = 1f;
        // NGUI's Play also runs an Update inside the call, so the first value is set at once; here
        // nothing is sampled until the loop's next frame.
        enabled = true;
    }

    public void PlayForward() { Play(); }

    public void ResetToBeginning()
    {
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float value = Mathf.Lerp(from, to, factor);
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = value;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.alpha = value;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
    }
}

/// The maker's tween of a UIAnchor's relativeOffset, on a line or a quadratic Bezier curve.
public class TweenAnchor : UITweener
{
    public Vector2 from;
    public Vector2 to;
    public bool useBezier;
    public Vector3 p0, p1, p2;

    public void SetBezier(Vector3 p0, Vector3 p1, Vector3 p2)
    {
        this.p0 = p0;
        this.p1 = p1;
        this.p2 = p2;
        useBezier = true;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIAnchor anchor = GetComponent<UIAnchor>();
        if (anchor == null) return;
        float u = 1f - factor;
        anchor.relativeOffset = useBezier
            ? (Vector2)(u * u * p0 + 2f * u * factor * p1 + factor * factor * p2)
            : from * u + to * factor;
        anchor.rePosition();
    }
}

/// The maker's tween of a UIStretch's relativeSize.
public class TweenStretch : UITweener
{
    public Vector2 from;
    public Vector2 to;
    public System.Action onUpdate;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIStretch stretch = GetComponent<UIStretch>();
        if (stretch != null)
        {
            stretch.relativeSize = from * (1f - factor) + to * factor;
            stretch.Resize();
        }
        if (onUpdate != null) onUpdate();
    }
}

/// The maker's tween of a UISlider's value.
public class TweenSliderProgress : UITweener
{
    public float from;
    public float to = 1f;
    public EventDelegate.CallbackF onUpdate;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float v = Mathf.Lerp(from, to, factor);
        UISlider slider = GetComponent<UISlider>();
        if (slider != null) slider.value = v;
        if (onUpdate != null) onUpdate(v);
    }
}
