// Stand-in for NGUI 2.x's UIAtlas and UIFont, written for this project from the game's calls; not NGUI's code.
// Only the replacement reference the language switch sets is kept; no texture or glyph data.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    UIAtlas mReplacement;

    public UIAtlas replacement { get { return mReplacement; } set { mReplacement = value; } }
}

public class UIFont : MonoBehaviour
{
    UIFont mReplacement;

    public UIFont replacement { get { return mReplacement; } set { mReplacement = value; } }
}
