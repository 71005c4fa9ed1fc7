/*
 * Shows a persistent Amazon banner ad (728x90, at the inspector-chosen placement) on Start, but
 * only when the stored store setting is "amazon" and no purchase has been recorded; otherwise the
 * object does nothing.
 */
using UnityEngine;

public class AmazonAdsPersistentObject : MonoBehaviour {


    public AmazonBannerPlacement amazonBannerPlacement = AmazonBannerPlacement.ATTACH;
	// Use this for initialization
	void Start () {


        if (PlayerPrefs.GetString("appstore") == "noAds")
        {
            return;
        }

        if (PlayerPrefs.GetString("appstore") != "amazon")
        {
            return;
        }

        // playerMadeAPurchase is set to 1 by IAPPersistentObject after any successful purchase, so
        // buyers never get the banner.
        if (PlayerPrefs.GetInt("playerMadeAPurchase") == 1)
        {
            return;
        }

        //Make persistent
        DontDestroyOnLoad(gameObject);

        Debug.Log("################# Amazon ads ID: " + PlayerPrefs.GetString("amazon_amazonAdsID"));

        EasyAmazonAdsManager.Init(PlayerPrefs.GetString("amazon_amazonAdsID"), AmazonBannerSize.IMAGE_728x90, amazonBannerPlacement, false, false);
        EasyAmazonAdsManager.isFixedSize = true;
		
        EasyAmazonAdsManager.ShowBanner();
		
		
		
	}
}
