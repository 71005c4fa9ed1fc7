/*
 * Tests the objects kept across scenes (internet check, ad networks, analytics and store) by
 * reading the lines that SDK calls write into Host.Log. The constructor saves every id key with
 * its own name as its value and picks the google store, so an expected line such as
 * AdMobAndroid.init(googlePlay_admobID) shows which id was read. Keep makes each object as the
 * first scene would, Host.Run and Host.Frame advance time, and Pref and Logged read PlayerPrefs
 * and the log.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

// The objects every scene keeps: internet check, ads, analytics (001), store and Amazon banner (002).
public class AdsAndStoreTests : GameTest
{
    public AdsAndStoreTests()
    {
        foreach (var id in new[] { "googlePlay_admobID", "amazon_admobID", "googlePlay_chartboostID", "googlePlay_chartboostAppSignature",
            "amazon_chartboostID", "amazon_chartboostAppSignature", "flurry_googlePlayID", "flurry_amazonID", "flurry_noAds", "appLovinSDKkey", "amazon_amazonAdsID" })
            PlayerPrefs.SetString(id, id);
        PlayerPrefs.SetString("appstore", "google");
    }

    /// <summary>
    /// Shown matches only a prefix, so it catches any call of an SDK or method whatever its
    /// arguments, while Logged needs whole lines.
    /// </summary>
    static bool Shown(string call) => Host.Log.Any(l => l.StartsWith(call));

    // Every ad and analytics object started for the store, then asked for its ads.
    static void Ads(string appstore)
    {
        PlayerPrefs.SetString("appstore", appstore);
        // The debug text is given before any frame runs, as in the AdMob test, where the first
        // frame writes the display metrics into it.
        Keep<AdmobPersistentObject>().debugText = new GameObject("debugText").AddComponent<TextMesh>();
        Keep<AmazonAdsPersistentObject>();
        Keep<FlurryPersistantObject>();
        Keep<ApplovinPersistentObject>().ShowAd();
        Keep<ChartboostPersistentObject>().ShowChartboostAd();
        // The 1.1 seconds cover the one-second wait before Chartboost shows its interstitial, as
        // the Chartboost test below times it.
        Host.Run(1.1f);
    }

    [Fact]
    public void InternetCheckWritesTheConnectionEveryThreeSeconds()
    {
        Keep<CheckInternetConnection>();
        Host.Run(0.2f);
        Equal(1, Pref("InternetConnection"));
        Application.internetReachability = NetworkReachability.NotReachable;
        // The check writes at once and then every three seconds: at 0.2 s it stored 1, at 2.7 s
        // the old 1 stays, and at 3.2 s the new reading 0 is stored.
        Host.Run(2.5f);
        Equal(1, Pref("InternetConnection"));
        Host.Run(0.5f);
        Equal(0, Pref("InternetConnection"));
    }

    [Fact]
    public void AdmobShowsTheDisplayMetricsAndATopBanner()
    {
        var admob = Keep<AdmobPersistentObject>();
        admob.debugText = new GameObject("debugText").AddComponent<TextMesh>();
        Host.Frame();
        // The Android bridge reports Screen.width as widthPixels, so 800 is the test screen's
        // width.
        Contains("WidthPixels: 800", admob.debugText.text);
        Equal(2, admob.heightInches);
        True(Logged("AdMobAndroid.init(googlePlay_admobID)", "AdMobAndroid.createBanner(BANNER, TOP_CENTER)"));
    }

    [Fact]
    public void ApplovinStartsAndShowsAnInterstitial()
    {
        Keep<ApplovinPersistentObject>().ShowAd();
        Host.Frame();
        True(Logged("AppLovin.SetSdkKey(appLovinSDKkey)", "AppLovin.InitializeSdk()", "AppLovin.ShowInterstitial()"));
    }

    [Fact]
    public void ChartboostCachesShowsASecondLaterAndCachesOnLevelLoad()
    {
        Keep<ChartboostPersistentObject>().ShowChartboostAd();
        // At 0.9 s Chartboost is set up but nothing is shown; by 1.1 s the GameOver interstitial
        // is out.
        Host.Run(0.9f);
        True(Logged("ChartboostAndroid.init(googlePlay_chartboostID, googlePlay_chartboostAppSignature, True)"));
        False(Shown("ChartboostAndroid.show"));
        Host.Run(0.2f);
        True(Logged("ChartboostAndroid.showInterstitial(GameOver)"));
        Host.Log.Clear();
        // Loading any scene makes the kept object cache the next GameOver interstitial.
        Load("anywhere");
        True(Logged("ChartboostAndroid.cacheInterstitial(GameOver)"));
    }

    [Fact]
    public void FlurrySessionFollowsPauseAndQuitAndTracksEvents()
    {
        var flurry = Keep<FlurryPersistantObject>().gameObject;
        Host.Frame();
        flurry.BroadcastMessage("OnApplicationPause", true);
        flurry.BroadcastMessage("OnApplicationPause", false);
        flurry.BroadcastMessage("OnApplicationQuit");
        flurry.BroadcastMessage("TrackEvent", "won");
        // The start in the first frame and the one on resume give two starts, and the pause and
        // the quit give two ends.
        Equal(2, Host.Log.Count(l => l == "FlurryAndroid.onStartSession(flurry_googlePlayID, False, False)"));
        Equal(2, Host.Log.Count(l => l == "FlurryAndroid.onEndSession()"));
        // The event name is logged with the Flurry id appended to it.
        True(Logged("FlurryAndroid.logEvent(wonflurry_googlePlayID)"));
    }

    [Fact]
    public void CoinPackAddsItsCoinsOnceWhenPaidAndNothingUnpaid()
    {
        var iap = Store("google").gameObject;
        Host.Run(0.1f);
        True(Logged("GoogleIAB.init()", "GoogleIAB.queryInventory([removeads, 5000wrongwaydodge])"));
        iap.BroadcastMessage("TryToConsumeProduct", "5000wrongwaydodge");
        Host.Frame();
        // Summing the two prefs checks that both are still 0 after an unpaid consume.
        Equal(0, Pref("totalCash") + Pref("playerMadeAPurchase"));
        Prime31.Store.Pays = true;
        iap.BroadcastMessage("TryToConsumeProduct", "5000wrongwaydodge");
        Host.Run(0.1f);
        Equal(1, Pref("playerMadeAPurchase"));
        // A paid purchase sets the purchase flag and hides both banners.
        True(Logged("EasyAmazonAdsManager.HideBanner()", "AdMobAndroid.destroyBanner()"));
        iap.BroadcastMessage("TryToRestorePurchases");
        Host.Frame();
        // After the restore the total is 5000, one pack's worth.
        Equal(5000, Pref("totalCash"));
    }

    [Fact]
    public void AmazonBannerOnlyForTheAmazonStore()
    {
        Keep<AmazonAdsPersistentObject>();
        Host.Frame();
        // Under the google store the object makes no Amazon call; one made after switching to
        // amazon starts the 728x90 banner.
        False(Shown("EasyAmazonAdsManager"));
        PlayerPrefs.SetString("appstore", "amazon");
        Keep<AmazonAdsPersistentObject>();
        Host.Frame();
        True(Logged("EasyAmazonAdsManager.Init(amazon_amazonAdsID, IMAGE_728x90, ATTACH, False, False)", "EasyAmazonAdsManager.ShowBanner()"));
    }

    [Fact]
    public void AmazonStoreUsesItsIdsAndBillsThroughAmazon()
    {
        Ads("amazon");
        True(Logged("AdMobAndroid.init(amazon_admobID)", "FlurryAndroid.onStartSession(flurry_amazonID, False, False)",
            "ChartboostAndroid.init(amazon_chartboostID, amazon_chartboostAppSignature, True)"));
        var iap = Store("amazon").gameObject;
        Host.Run(5.1f);
        True(Logged("AmazonIAP.initiateItemDataRequest([removeads, 5000wrongwaydodge])"));
        Prime31.Store.Pays = true;
        iap.BroadcastMessage("TryToConsumeProduct", "5000wrongwaydodge");
        // Index 0 of the product list is removeads.
        iap.BroadcastMessage("TryToPurchaseProduct", 0);
        Host.Frame();
        Equal(5000, Pref("totalCash"));
        True(Logged("AmazonIAP.initiatePurchaseRequest(removeads)"));
        PlayerPrefs.SetInt("playerMadeAPurchase", 0);
        iap.BroadcastMessage("TryToRestorePurchases");
        Host.Frame();
        Equal(1, Pref("playerMadeAPurchase"));
        // Restoring after the flag is cleared sets it again but leaves the 5000, so the coin pack
        // is not credited a second time.
        Equal(5000, Pref("totalCash"));
    }

    [Fact]
    public void NoAdsStoreShowsNoAdsButKeepsItsAnalyticsSession()
    {
        Ads("noAds");
        False(Shown("AdMobAndroid") || Shown("AppLovin") || Shown("ChartboostAndroid") || Shown("EasyAmazonAdsManager"));
        True(Logged("FlurryAndroid.onStartSession(flurry_noAds, False, False)"));
    }

    [Fact]
    public void AfterAPurchaseNoAdIsShown()
    {
        // The saved flag alone must stop every AdMob call and Amazon banner and the showing of
        // interstitials; AppLovin and Chartboost may still start up, since only their show calls
        // are checked.
        PlayerPrefs.SetInt("playerMadeAPurchase", 1);
        Ads("amazon");
        False(Shown("AdMobAndroid") || Shown("AppLovin.ShowInterstitial") || Shown("ChartboostAndroid.showInterstitial") || Shown("EasyAmazonAdsManager"));
    }
}
