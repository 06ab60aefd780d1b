// Stand-in for Unity Standard Assets' image effects MotionBlur and ColorCorrectionCurves, written for this project from
// the game's calls; not Unity's code. Nothing is rendered: the settings are kept.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
    public float blurAmount = 0.8f;
}

public class ColorCorrectionCurves : MonoBehaviour { }
