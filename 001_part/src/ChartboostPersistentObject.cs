/*
 * Initializes Chartboost with the ID and signature stored for the current store. It keeps a
 * "GameOver" interstitial cached on start, after each level load, and right after one is shown.
 * ShowChartboostAd shows that interstitial one second later through Invoke. The show is skipped if
 * the store is "noAds" or a purchase flag of 1 is saved.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Networking;

 

[Serializable]
public class ChartboostPersistentObject : MonoBehaviour
{
	public virtual void  Start (){
		
		if (PlayerPrefs.GetString("appstore") == "noAds"){
			return;
		}
		
		if (PlayerPrefs.GetString("appstore") == "google"){
			// Each store reads its own ID and signature keys; an unlisted store name skips init
			// but still reaches the cache call below.
			ChartboostAndroid.init(PlayerPrefs.GetString("googlePlay_chartboostID"), PlayerPrefs.GetString("googlePlay_chartboostAppSignature"), true);
		}
		
		else if (PlayerPrefs.GetString("appstore") == "amazon"){
			ChartboostAndroid.init(PlayerPrefs.GetString("amazon_chartboostID"), PlayerPrefs.GetString("amazon_chartboostAppSignature"), true);
		}
		
		else if (PlayerPrefs.GetString("appstore") == "slideme"){
			ChartboostAndroid.init(PlayerPrefs.GetString("slideme_chartboostID"), PlayerPrefs.GetString("slideme_chartboostAppSignature"), true);
		}
		
		else if (PlayerPrefs.GetString("appstore") == "opera"){
			ChartboostAndroid.init(PlayerPrefs.GetString("opera_chartboostID"), PlayerPrefs.GetString("opera_chartboostAppSignature"), true);
		}
		
		else if (PlayerPrefs.GetString("appstore") == "samsung"){
			ChartboostAndroid.init(PlayerPrefs.GetString("samsung_chartboostID"), PlayerPrefs.GetString("samsung_chartboostAppSignature"), true);
		}
		
		else if (PlayerPrefs.GetString("appstore") == "mobango"){
			ChartboostAndroid.init(PlayerPrefs.GetString("mobango_chartboostID"), PlayerPrefs.GetString("mobango_chartboostAppSignature"), true);
		}
		
		ChartboostAndroid.cacheInterstitial("GameOver");
		
	}
	
	/// <summary>
	/// Re-caches on every scene load, and this runs even when the store is "noAds".
	/// </summary>
	public virtual void  OnLevelWasLoaded ( int level  ){
		
		ChartboostAndroid.cacheInterstitial("GameOver");
				
	}
	
	public virtual void  ShowChartboostAd (){
		// The ad appears one second after the call; repeated calls within that second each
		// schedule their own show.
		Invoke("ShowChartboostAd_invoked", 1);
	}
	
	public virtual void  ShowChartboostAd_invoked (){
		
		if (PlayerPrefs.GetString("appstore") == "noAds"){
			return;
		}
		
		Debug.Log("################ ShowChartboostAd_invoked() called");
		
		//if Player has purchased no ads IAP, then don't show ad
		if (PlayerPrefs.GetInt("playerMadeAPurchase")==1){
			return;
		}
		
		ChartboostAndroid.showInterstitial("GameOver");
		
		// Caching right after showing prepares the next interstitial for the same location.
		ChartboostAndroid.cacheInterstitial("GameOver");
	}
	
	public virtual void  Main (){
	}
}
