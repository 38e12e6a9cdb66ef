// Stand-in for NGUI's tweens (Unity UI library): UITweener and TweenAlpha/Color/Position/Rotation/Scale/Fill, driven by each frame's Update.
using System.Collections.Generic;
using UnityEngine;

public abstract partial class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style;
    public float delay, duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor, direction = 1f, startTime;
    bool started;

    protected abstract void OnUpdate(float factor);

    // Plays toward the end (factor 1) or the beginning (factor 0) from where it stands.
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    public void ResetToBeginning()
    {
        started = false;
        factor = direction < 0f ? 1f : 0f;
        OnUpdate(factor);
    }

    void OnDisable() { started = false; }

    void Update()
    {
        float now = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (!started) { started = true; startTime = now + delay; }
        if (now < startTime) return;
        float step = duration > 0f ? (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration : 1000f;
        factor += direction * step;
        if (style == Style.Loop && (factor > 1f || factor < 0f)) factor = Mathf.Repeat(factor, 1f);
        else if (style == Style.PingPong && (factor > 1f || factor < 0f))
        {
            factor = factor > 1f ? 2f - factor : -factor;
            direction = -direction;
        }
        if (style == Style.Once && (direction > 0f ? factor >= 1f : factor <= 0f))
        {
            factor = Mathf.Clamp01(factor);
            OnUpdate(factor);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else OnUpdate(factor);
    }
}

public partial class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float f) { var r = GetComponent<UIRect>(); if (r) r.alpha = Mathf.Lerp(from, to, f); }
}

public partial class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void OnUpdate(float f) { var w = GetComponent<UIWidget>(); if (w) w.color = Color.Lerp(from, to, f); }
}

public partial class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public partial class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public partial class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public partial class TweenFill : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float f) { var s = GetComponent<UISprite>(); if (s) s.fillAmount = Mathf.Lerp(from, to, f); }
}
