// Stand-in for NGUI 2.x's IgnoreTimeScale and UISlider, written for this project from the game's calls; not NGUI's code.
using UnityEngine;

// Base of the components that run on real time, unaffected by Time.timeScale (a paused game keeps them moving).
public class IgnoreTimeScale : MonoBehaviour
{
    float mLastTime = -1f;

    // Unscaled seconds since the previous call (0 on the first call or after ResetRealTime).
    protected float UpdateRealTimeDelta()
    {
        float now = Time.realtimeSinceStartup;
        float delta = mLastTime < 0f ? 0f : Mathf.Max(0f, now - mLastTime);
        mLastTime = now;
        return delta;
    }

    // Makes the next UpdateRealTimeDelta measure from now.
    protected void ResetRealTime()
    {
        mLastTime = Time.realtimeSinceStartup;
    }
}

public class UISlider : IgnoreTimeScale
{
    float mValue = 1f;

    // Kept in 0..1; a change sends "OnSliderChange" to this object. The game's receivers (Options*Slider) take no
    // argument and read sliderValue back. There is no drag: the host sets the value.
    public float sliderValue
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            gameObject.SendMessage("OnSliderChange", SendMessageOptions.DontRequireReceiver);
        }
    }
}
