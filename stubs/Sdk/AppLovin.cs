// Stand-in of the AppLovin plugin (not its code): no ad is shown; each call writes one log line.
using UnityEngine;

public static class AppLovin
{
    public static void SetSdkKey(string key) => Host.Call("AppLovin.SetSdkKey", key);
    public static void InitializeSdk() => Host.Call("AppLovin.InitializeSdk");
    public static void ShowInterstitial() => Host.Call("AppLovin.ShowInterstitial");
}
