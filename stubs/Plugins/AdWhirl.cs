// Stand-in for the AdWhirl ad-mediation component, written for this project from the game's messages; not AdWhirl's
// code. It receives CreateBanner / DestroyBanner and keeps whether a banner is up; nothing is shown.
using UnityEngine;

public class AdWhirl : MonoBehaviour
{
    // The stand-in's record, not AdWhirl API: whether a banner is shown.
    public bool bannerShown;

    public void CreateBanner(bool flag)
    {
        bannerShown = true;
        Debug.Log("AdWhirl: banner created (" + flag + ")");
    }

    public void DestroyBanner()
    {
        bannerShown = false;
        Debug.Log("AdWhirl: banner destroyed");
    }
}
