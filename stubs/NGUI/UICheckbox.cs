// Stand-in for NGUI 2.x's UICheckbox, written for this project from the game's calls; not NGUI's code.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    bool mChecked;

    // A change sends "OnActivate" to this object; the game's receivers (OptionsComboCheck, OptionsTutorialCheck)
    // take no argument and read isChecked back.
    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (mChecked == value) return;
            mChecked = value;
            gameObject.SendMessage("OnActivate", SendMessageOptions.DontRequireReceiver);
        }
    }

    // A tap (the host's OnClick) toggles the box, as a touch does on the device.
    void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }
}
