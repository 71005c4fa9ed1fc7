// Stand-in of the Chartboost Android plugin (not its code): no ad is shown; each call writes one log line.
using UnityEngine;

public static class ChartboostAndroid
{
    public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) =>
        Host.Call("ChartboostAndroid.init", appId, appSignature, shouldRequestInterstitialsInFirstSession);
    public static void cacheInterstitial(string location) => Host.Call("ChartboostAndroid.cacheInterstitial", location);
    public static void showInterstitial(string location) => Host.Call("ChartboostAndroid.showInterstitial", location);
}
