/*
 * FlurryAdapter whose session, event, fetch and show calls are all empty, and whose readiness
 * checks report no ad ready for any space name. No plug-in is called, and no state is kept between
 * calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class iOSFlurryAdapter : FlurryAdapter
{
    public override void StartSession()
    {
    }
    
    public override void EndSession()
    {
    }
    
    public override void LogEvent(string eventName)
    {
    }
    
    public override void LogEvent(string eventName, bool isTimed)
    {
    }
    
    public override void LogEvent(string eventName, Dictionary<string, string> parameters)
    {
    }
    
    public override void LogEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
    }
    
    public override void EndTimedEvent(string eventName)
    {
    }

    protected override void PlatformFetchFullScreen(string adSpace)
    {
    }
    
    protected override void PlatformFetchTopBanner(string adSpace)
    {
    }
    
    protected override void PlatformFetchBottomBanner(string adSpace)
    {
    }
    
    protected override void PlatformShowFullScreen(string adSpace)
    {
    }
    
    protected override void PlatformShowTopBanner(string adSpace)
    {
    }
    
    protected override void PlatformShowBottomBanner(string adSpace)
    {
    }
    
    /// <summary>
    /// The result is false whether or not the space was fetched, so showing is the only ad step a
    /// caller can still reach without a readiness check.
    /// </summary>
    public override bool IsAdSpaceReadyFullScreen(string adSpace)
    {
        return false;
    }
    
    public override bool IsAdSpaceReadyTopBanner(string adSpace)
    {
        return false;
    }
    
    public override bool IsAdSpaceReadyBottomBanner(string adSpace)
    {
        return false;
    }
}
