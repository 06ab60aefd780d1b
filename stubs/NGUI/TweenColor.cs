// Stand-in for NGUI 2.x's UITweener and TweenColor, written for this project from the game's calls; not NGUI's code.
using UnityEngine;

// Runs a tween over `duration` seconds of real time (tweens ignore Time.timeScale), then disables itself.
public abstract class UITweener : IgnoreTimeScale
{
    public float duration = 1f;
    float mElapsed;

    // Restarts the tween from its beginning.
    protected void Restart()
    {
        mElapsed = 0f;
        ResetRealTime();
    }

    protected void Update()
    {
        mElapsed += UpdateRealTimeDelta();
        float factor = duration > 0f ? Mathf.Clamp01(mElapsed / duration) : 1f;
        Sample(factor);
        if (factor >= 1f) enabled = false;
    }

    // Applies the tween at `factor` (0 = start, 1 = end).
    protected abstract void Sample(float factor);
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    // The colour of the widget (UILabel, UISprite...) on this object.
    public Color color
    {
        get { UIWidget w = GetComponent<UIWidget>(); return (Object)w != null ? w.color : to; }
        set { UIWidget w = GetComponent<UIWidget>(); if ((Object)w != null) w.color = value; }
    }

    protected override void Sample(float factor)
    {
        // The end colour is set exactly, so callers may compare it with Equals.
        color = factor >= 1f ? to : Color.Lerp(from, to, factor);
    }

    // Moves the widget colour on go from its current colour to `to` over `duration` seconds; 0 applies at once.
    public static TweenColor Begin(GameObject go, float duration, Color to)
    {
        TweenColor tc = go.GetComponent<TweenColor>();
        if ((Object)tc == null) tc = go.AddComponent<TweenColor>();
        tc.from = tc.color;
        tc.to = to;
        tc.duration = duration;
        tc.Restart();
        if (duration <= 0f)
        {
            tc.Sample(1f);
            tc.enabled = false;
        }
        else tc.enabled = true;
        return tc;
    }
}
