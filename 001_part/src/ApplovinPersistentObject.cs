/*
 * Initializes the AppLovin SDK on Start with a key stored in preferences. ShowAd shows an
 * interstitial unless the store preference is "noAds" or a purchase flag of 1 has been saved.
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
public class ApplovinPersistentObject : MonoBehaviour
{
	public virtual void  Start (){
		
		if (PlayerPrefs.GetString("appstore") == "noAds"){
			return;
		}
		
		// The SDK key is set before InitializeSdk is called.
		AppLovin.SetSdkKey (PlayerPrefs.GetString("appLovinSDKkey"));
		AppLovin.InitializeSdk();
		
	}
	
	public virtual void  ShowAd (){
		Debug.Log("Applovin showAd() called");
		
		if (PlayerPrefs.GetString("appstore") == "noAds"){
			return;
		}
		
		//if Player has purchased no ads IAP, then don't show ad
		if (PlayerPrefs.GetInt("playerMadeAPurchase")==1){
			return;
		}
		
		AppLovin.ShowInterstitial();
		
	}
	
	public virtual void  Main (){
	}
}
