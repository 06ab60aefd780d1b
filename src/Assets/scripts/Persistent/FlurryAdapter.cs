/*
 * Base for platform Flurry analytics and ad adapters. Subclasses implement sessions, event logging
 * and the platform fetch, show and readiness calls, and set isReady. The public Show methods
 * display an ad only when its space reports ready. The static adapter holds the active instance
 * for logging. The component tags its object Flurry, so AttemptToShowFullScreenAd and
 * FlurryStartAdLoad can find it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class FlurryAdapter : MonoBehaviour
{
    public string appID;
    /// <summary>
    /// Subscribers are cleared after each close, so a handler fires at most once per subscription.
    /// </summary>
    public event Action<string> adClosedEvent;
    
    /// <summary>
    /// Set by FlurryInit once a session starts; callers check it for null before logging.
    /// </summary>
    public static FlurryAdapter adapter;

    protected bool isReady;
    public bool IsReady { get { return isReady; } }
    
    public abstract void StartSession();
    public abstract void EndSession();
    
    public abstract void LogEvent(string eventName);
    public abstract void LogEvent(string eventName, bool isTimed);
    public abstract void LogEvent(string eventName, Dictionary<string, string> parameters);
    public abstract void LogEvent(string eventName, Dictionary<string, string> parameters, bool isTimed);
    public abstract void EndTimedEvent(string eventName);
    
    protected abstract void PlatformFetchFullScreen(string adSpace);
    protected abstract void PlatformFetchTopBanner(string adSpace);
    protected abstract void PlatformFetchBottomBanner(string adSpace);
    
    protected abstract void PlatformShowFullScreen(string adSpace);
    protected abstract void PlatformShowTopBanner(string adSpace);
    protected abstract void PlatformShowBottomBanner(string adSpace);
    
    public abstract bool IsAdSpaceReadyFullScreen(string adSpace);
    public abstract bool IsAdSpaceReadyTopBanner(string adSpace);
    public abstract bool IsAdSpaceReadyBottomBanner(string adSpace);
    
    private void Start()
    {
        // The Flurry tag is how other scripts locate this object.
        gameObject.tag = "Flurry";
    }

    public void FetchFullScreenAds(string adSpace)
    {
        PlatformFetchFullScreen(adSpace);
    }
    
    public void FetchTopBannerAds(string adSpace)
    {
        PlatformFetchTopBanner(adSpace);
    }
    
    public void FetchBottomBannerAds(string adSpace)
    {
        PlatformFetchBottomBanner(adSpace);
    }

    public void ShowFullScreenAd(string adSpace)
    {
        if (IsAdSpaceReadyFullScreen(adSpace))
        {
            PlatformShowFullScreen(adSpace);
        }
    }
    
    public void ShowTopBannerAd(string adSpace)
    {
        if (IsAdSpaceReadyTopBanner(adSpace))
        {
            PlatformShowTopBanner(adSpace);
        }
    }
    
    public void ShowBottomBannerAd(string adSpace)
    {
        if (IsAdSpaceReadyBottomBanner(adSpace))
        {
            PlatformShowBottomBanner(adSpace);
        }
    }
    
    protected void CallAdClosedEvent(string adSpace)
    {
        if (adClosedEvent != null)
        {
            adClosedEvent.Invoke(adSpace);
            // Dropping every handler after one close stops a screen's callback from firing again
            // for a later ad.
            adClosedEvent = null;
        }
    }

    /// <summary>
    /// Does nothing when ads are locked. The index selects a name from the loader's
    /// fullScreenAdSpaces, so an index of 1 uses the second entry, and an array shorter than index
    /// + 1 throws. Returns true only when the ad was shown and closedEvent was subscribed.
    /// </summary>
    public static bool AttemptToShowFullScreenAd(int adSpaceNameIdx, Action<string> closedEvent)
    {
        if (PlayerInfo.Instance.AdsLocked != 1)
        {
            GameObject flurryObject = GameObject.FindGameObjectWithTag("Flurry");
            
            if (flurryObject != null)
            {
                FlurryAdapter flurry = flurryObject.GetComponent<FlurryAdapter>();
                FlurryStartAdLoad loader = flurryObject.GetComponent<FlurryStartAdLoad>();
                
                if (flurry != null && loader != null && flurry.IsAdSpaceReadyFullScreen(loader.fullScreenAdSpaces[adSpaceNameIdx]))
                {
                    flurry.ShowFullScreenAd(loader.fullScreenAdSpaces[adSpaceNameIdx]);
                    
                    flurry.adClosedEvent += closedEvent;
                    
                    return true;
                }
            }
        }
        return false;
    }
}
