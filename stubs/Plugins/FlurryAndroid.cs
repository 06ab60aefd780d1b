// Stand-in for Prime31's Flurry Analytics plug-in for Android (FlurryAndroid, FlurryAdSizeAndroid, FlurryAndroidManager),
// written for this project from the game's calls; not Prime31's code. Nothing leaves the machine: each call is logged and
// recorded, and no ad is ever ready.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum FlurryAdSizeAndroid { BANNER_TOP, BANNER_BOTTOM, FULLSCREEN }

public static class FlurryAndroid
{
    // The stand-in's record, not Flurry API: for tests and the host to read.
    public static bool sessionOpen;
    public static readonly List<string> loggedEvents = new List<string>();   // event names, in order
    public static readonly HashSet<string> openTimedEvents = new HashSet<string>();

    public static void onStartSession(string apiKey, bool enableLogging, bool enableTestAds)
    {
        sessionOpen = true;
        Debug.Log("Flurry: session started");
    }

    public static void onEndSession()
    {
        sessionOpen = false;
        Debug.Log("Flurry: session ended");
    }

    public static void logEvent(string eventName) { Record(eventName, null, false); }
    public static void logEvent(string eventName, bool isTimed) { Record(eventName, null, isTimed); }
    public static void logEvent(string eventName, Dictionary<string, string> parameters) { Record(eventName, parameters, false); }
    public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed) { Record(eventName, parameters, isTimed); }

    public static void endTimedEvent(string eventName)
    {
        openTimedEvents.Remove(eventName);
        Debug.Log("Flurry: timed event ended: " + eventName);
    }

    // Logged only: no ad arrives, so adAvailableForSpaceEvent / spaceDidReceiveAdEvent are never raised.
    public static void fetchAdsForSpace(string adSpace, FlurryAdSizeAndroid adSize)
    {
        Debug.Log("Flurry: fetch ads for space " + adSpace + " (" + adSize + ")");
    }

    // Logged only: nothing is shown.
    public static void displayAd(string adSpace, FlurryAdSizeAndroid adSize, long timeout)
    {
        Debug.Log("Flurry: display ad " + adSpace + " (" + adSize + "): no ad");
    }

    static void Record(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        loggedEvents.Add(eventName);
        if (isTimed) openTimedEvents.Add(eventName);
        string text = "Flurry: event " + eventName;
        if (parameters != null) foreach (var p in parameters) text += " " + p.Key + "=" + p.Value;
        Debug.Log(isTimed ? text + " (timed)" : text);
    }
}

public class FlurryAndroidManager : MonoBehaviour
{
#pragma warning disable 0067 // never raised: in this stand-in no ad is ever ready or shown
    public static event Action<string> adAvailableForSpaceEvent;
    public static event Action<string> spaceDidReceiveAdEvent;
    public static event Action<string> onAdClosedEvent;
#pragma warning restore 0067
}
