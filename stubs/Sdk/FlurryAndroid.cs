// Stand-in of the Flurry analytics Android plugin (not its code): nothing is sent; each call writes one log line.
using UnityEngine;

public static class FlurryAndroid
{
    public static void onStartSession(string apiKey, bool initializeInAppAds, bool enableTestAds) =>
        Host.Call("FlurryAndroid.onStartSession", apiKey, initializeInAppAds, enableTestAds);
    public static void onEndSession() => Host.Call("FlurryAndroid.onEndSession");
    public static void logEvent(string eventName) => Host.Call("FlurryAndroid.logEvent", eventName);
}
