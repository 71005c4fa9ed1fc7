// Stand-in of the AdMob Android plugin (not its code): no ad is shown; each call writes one log line.
using UnityEngine;

public enum AdMobAndroidAd { BANNER }

public enum AdMobAdPlacement { TOP_CENTER }

public static class AdMobAndroid
{
    public static void init(string publisherId) => Host.Call("AdMobAndroid.init", publisherId);
    public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) => Host.Call("AdMobAndroid.createBanner", type, placement);
    public static void destroyBanner() => Host.Call("AdMobAndroid.destroyBanner");
}
