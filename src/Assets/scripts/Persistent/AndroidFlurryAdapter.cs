/*
 * Android back end for FlurryAdapter that forwards session, event and ad calls to the
 * FlurryAndroid plug-in. A session opens on focus gain and closes on focus loss or quit. Each ad
 * kind has a dictionary of requested spaces. A fetch adds a space as not ready, and the plug-in's
 * load events mark it ready, which the IsAdSpaceReady checks read. Entries are only added or set
 * to true in this class, so each space is fetched at most once per kind.
 */
using System.Collections.Generic;
using UnityEngine;

public class AndroidFlurryAdapter : FlurryAdapter
{
    private uint numStarts;
    private uint numEnds;
    
    /// <summary>
    /// Maps an ad space name to whether its ad has loaded; a key being present means a fetch was
    /// already sent for it.
    /// </summary>
    private Dictionary<string, bool> _adSpacesFullScreen = new Dictionary<string, bool>();
    private Dictionary<string, bool> _adSpacesTopBanner = new Dictionary<string, bool>();
    private Dictionary<string, bool> _adSpacesBottomBanner = new Dictionary<string, bool>();
    
    public override void StartSession()
    {
        FlurryAndroid.onStartSession(appID, true, false);
        
        // Adds at most one manager component to this object, even though StartSession runs on
        // every focus gain.
        if (this.gameObject.GetComponent<FlurryAndroidManager>() == null)
        {
            this.gameObject.AddComponent<FlurryAndroidManager>();
        }
        
        // Removing before adding keeps each handler attached once; removing an absent handler does
        // nothing. Without this, each focus gain would subscribe another copy and every load or
        // close event would run the handlers several times.
        FlurryAndroidManager.adAvailableForSpaceEvent -= this.AdSpaceLoaded;
        FlurryAndroidManager.spaceDidReceiveAdEvent -= this.AdSpaceLoaded;
        FlurryAndroidManager.onAdClosedEvent -= this.CallAdClosedEvent;
        FlurryAndroidManager.adAvailableForSpaceEvent += this.AdSpaceLoaded;
        FlurryAndroidManager.spaceDidReceiveAdEvent += this.AdSpaceLoaded;
        FlurryAndroidManager.onAdClosedEvent += this.CallAdClosedEvent;
        
        // have to assume Android has finished initialization here
        this.isReady = true;
        numStarts++;
    }
    
    public override void EndSession()
    {
        numEnds++;
        FlurryAndroid.onEndSession();
    }
    
    void OnApplicationQuit()
    {
        EndSession();
    }
    
    /// <summary>
    /// Sessions follow focus: going to the background and coming back gives one EndSession and then
    /// one StartSession.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            StartSession();
        }
        else
        {
            EndSession();
        }
    }
    
    public override void LogEvent(string eventName)
    {
        FlurryAndroid.logEvent(eventName);
    }
    
    public override void LogEvent(string eventName, bool isTimed)
    {
        FlurryAndroid.logEvent(eventName, isTimed);
    }
    
    public override void LogEvent(string eventName, Dictionary<string, string> parameters)
    {
        FlurryAndroid.logEvent(eventName, parameters);
    }
    
    public override void LogEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        FlurryAndroid.logEvent(eventName, parameters, isTimed);
    }
    
    public override void EndTimedEvent(string eventName)
    {
        FlurryAndroid.endTimedEvent(eventName);
    }

    protected override void PlatformFetchFullScreen(string adSpace)
    {
        // A repeated fetch for a known space returns early, so Add never throws on a duplicate key
        // and the plug-in is asked only once per space.
        if (_adSpacesFullScreen.ContainsKey(adSpace))
        {
            return;
        }
        
        _adSpacesFullScreen.Add(adSpace, false);
        FlurryAndroid.fetchAdsForSpace(adSpace, FlurryAdSizeAndroid.FULLSCREEN);
    }
    
    protected override void PlatformFetchTopBanner(string adSpace)
    {
        if (_adSpacesTopBanner.ContainsKey(adSpace))
        {
            return;
        }

        _adSpacesTopBanner.Add(adSpace, false);
        FlurryAndroid.fetchAdsForSpace(adSpace, FlurryAdSizeAndroid.BANNER_TOP);
    }

    protected override void PlatformFetchBottomBanner(string adSpace)
    {
        if (_adSpacesBottomBanner.ContainsKey(adSpace))
        {
            return;
        }

        _adSpacesBottomBanner.Add(adSpace, false);
        FlurryAndroid.fetchAdsForSpace(adSpace, FlurryAdSizeAndroid.BANNER_BOTTOM);
    }
        
    /// <summary>
    /// False for a space that was never fetched or is still loading. ContainsKey runs first, so the
    /// indexer cannot throw KeyNotFoundException.
    /// </summary>
    public override bool IsAdSpaceReadyFullScreen(string adSpace)
    {
        return _adSpacesFullScreen.ContainsKey(adSpace) && _adSpacesFullScreen[adSpace];
    }
    
    public override bool IsAdSpaceReadyTopBanner(string adSpace)
    {
        return _adSpacesTopBanner.ContainsKey(adSpace) && _adSpacesTopBanner[adSpace];
    }
    
    public override bool IsAdSpaceReadyBottomBanner(string adSpace)
    {
        return _adSpacesBottomBanner.ContainsKey(adSpace) && _adSpacesBottomBanner[adSpace];
    }
    
    /// <summary>
    /// Showing leaves the space's entry and ready flag unchanged, so the readiness check stays true
    /// and later fetches of that space are skipped.
    /// </summary>
    protected override void PlatformShowFullScreen(string adSpace)
    {
        FlurryAndroid.displayAd(adSpace, FlurryAdSizeAndroid.FULLSCREEN, 1000);
    }
    
    protected override void PlatformShowTopBanner(string adSpace)
    {
        FlurryAndroid.displayAd(adSpace, FlurryAdSizeAndroid.BANNER_TOP, 1000);
    }
    
    protected override void PlatformShowBottomBanner(string adSpace)
    {
        FlurryAndroid.displayAd(adSpace, FlurryAdSizeAndroid.BANNER_BOTTOM, 1000);
    }
    
    /// <summary>
    /// One load callback serves all three kinds. The space is marked ready in every dictionary that
    /// already holds it, so a name fetched both as a top banner and as a full screen ad becomes
    /// ready in both. A name no fetch added is ignored.
    /// </summary>
    protected void AdSpaceLoaded(string adSpace)
    {
        if (_adSpacesFullScreen.ContainsKey(adSpace))
        {
            _adSpacesFullScreen[adSpace] = true;
        }
        
        if (_adSpacesTopBanner.ContainsKey(adSpace))
        {
            _adSpacesTopBanner[adSpace] = true;
        }
        
        if (_adSpacesBottomBanner.ContainsKey(adSpace))
        {
            _adSpacesBottomBanner[adSpace] = true;
        }
    }
}
