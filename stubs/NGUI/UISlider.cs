// Stand-in for NGUI 2.x's UISlider, written for this project from the game's calls; not NGUI's code.
using UnityEngine;

public class UISlider : MonoBehaviour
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
