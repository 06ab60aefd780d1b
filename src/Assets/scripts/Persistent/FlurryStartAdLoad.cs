/*
 * Prefetches every configured ad space once. Start destroys the component when ads are locked.
 * Otherwise Update searches each frame for the Flurry-tagged adapter until it reports ready,
 * fetches all full-screen, top and bottom spaces, then disables itself.
 */
using UnityEngine;

public class FlurryStartAdLoad : MonoBehaviour
{
    /// <summary>
    /// AttemptToShowFullScreenAd reads this by index, so entry order matters.
    /// </summary>
    public string[] fullScreenAdSpaces;
    public string[] topBannerAdSpaces;
    public string[] bottomBannerAdSpaces;
    
    private void Start()
    {
        if (PlayerInfo.Instance.AdsLocked == 1)
        {
            Destroy(this);
        }
    }
    
    private void Update()
    {
        // The tag search repeats every frame until the adapter becomes ready.
        GameObject flurryObject = GameObject.FindGameObjectWithTag("Flurry");
        
        if (flurryObject != null)
        {
            FlurryAdapter flurry = flurryObject.GetComponent<FlurryAdapter>();
            
            if (flurry != null && flurry.IsReady)
            {
                for (int i = 0; i < fullScreenAdSpaces.Length; i++)
                {
                    flurry.FetchFullScreenAds(fullScreenAdSpaces[i]);
                }
                
                for (int i = 0; i < topBannerAdSpaces.Length; i++)
                {
                    flurry.FetchTopBannerAds(topBannerAdSpaces[i]);
                }
                
                for (int i = 0; i < bottomBannerAdSpaces.Length; i++)
                {
                    flurry.FetchBottomBannerAds(bottomBannerAdSpaces[i]);
                }
                
                // Disabling stops Update, so the fetch happens only once.
                this.enabled = false;
            }
        }
    }
}
