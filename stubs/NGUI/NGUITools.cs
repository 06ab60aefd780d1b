// Stand-in for NGUI 2.x's NGUITools, written for this project from the game's calls; not NGUI's code.
using UnityEngine;

public static class NGUITools
{
    // The component on the object itself or on its nearest parent that has one; null when none does.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if ((Object)go == null) return null;
        for (Transform t = go.transform; (Object)t != null; t = t.parent)
        {
            T comp = t.gameObject.GetComponent<T>();
            if ((Object)comp != null) return comp;
        }
        return null;
    }
}
