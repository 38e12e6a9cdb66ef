// Stand-in for NGUI's tweens (Unity UI library): UITweener and TweenAlpha/Color/Position/Rotation/Scale/Fill, driven by each frame's Update.
using UnityEngine;

public abstract partial class UITweener : MonoBehaviour
{
    public float delay, duration = 1f;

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

    // Once, in unscaled time: it stops at the end it plays toward.
    void Update()
    {
        float now = Time.unscaledTime;
        if (!started) { started = true; startTime = now + delay; }
        if (now < startTime) return;
        factor += direction * (duration > 0f ? Time.unscaledDeltaTime / duration : 1000f);
        if (direction > 0f ? factor >= 1f : factor <= 0f)
        {
            factor = Mathf.Clamp01(factor);
            enabled = false;
        }
        OnUpdate(factor);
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
