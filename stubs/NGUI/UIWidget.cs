// Stand-in for NGUI 2.x's UIWidget, UISprite, UISlicedSprite, UIFilledSprite and UILabel, written for this project
// from the game's calls; not NGUI's code. Nothing is drawn: each widget keeps its values.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    Color mColor = Color.white;

    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite
{
    float mFillAmount = 1f;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UILabel : UIWidget
{
    string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
    public UIFont font;
}
