// Stand-in of the Easy Amazon Ads plugin (not its code): no ad is shown; each call writes one log line.
using UnityEngine;

public enum AmazonBannerSize { IMAGE_728x90 }

public enum AmazonBannerPlacement { ATTACH }

public static class EasyAmazonAdsManager
{
    public static bool isFixedSize;

    public static void Init(string appKey, AmazonBannerSize size, AmazonBannerPlacement placement, bool testing, bool logging) =>
        Host.Call("EasyAmazonAdsManager.Init", appKey, size, placement, testing, logging);
    public static void ShowBanner() => Host.Call("EasyAmazonAdsManager.ShowBanner");
    public static void HideBanner() => Host.Call("EasyAmazonAdsManager.HideBanner");
}
