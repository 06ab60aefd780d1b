// Stand-in for NGUI 2.x's TweenColor, written for this project from the game's calls; not NGUI's code.
using UnityEngine;

// Moves the colour of the widget (UILabel, UISprite...) on its object over `duration` seconds of real time
// (tweens ignore Time.timeScale, so a paused game keeps them moving), then disables itself.
public class TweenColor : MonoBehaviour
{
    Color from = Color.white;
    Color to = Color.white;
    float duration = 1f;
    float mElapsed;
    float mLastTime;

    Color color
    {
        get { UIWidget w = GetComponent<UIWidget>(); return (Object)w != null ? w.color : to; }
        set { UIWidget w = GetComponent<UIWidget>(); if ((Object)w != null) w.color = value; }
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        mElapsed += Mathf.Max(0f, now - mLastTime);
        mLastTime = now;
        float factor = duration > 0f ? Mathf.Clamp01(mElapsed / duration) : 1f;
        Sample(factor);
        if (factor >= 1f) enabled = false;
    }

    void Sample(float factor)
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
        tc.mElapsed = 0f;
        tc.mLastTime = Time.realtimeSinceStartup;
        if (duration <= 0f)
        {
            tc.Sample(1f);
            tc.enabled = false;
        }
        else tc.enabled = true;
        return tc;
    }
}
