/*
 * Reads the Android display metrics through JNI and stores the physical screen size in inches. It
 * prints the raw metrics to a debug text mesh and then creates an AdMob banner. The AdMob ID is
 * chosen by the store name saved under the "appstore" preference key. Both the metrics read and
 * the banner are skipped when that key holds "noAds". CreateAdBanner reads heightInches, so it
 * relies on Start having filled that field first.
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
public class AdmobPersistentObject : MonoBehaviour
{
	/// <summary>
	/// Receives the multiline metrics dump written in Start; it must be assigned in the Inspector,
	/// or Start fails at that assignment before the banner is created.
	/// </summary>
	public TextMesh debugText;
	/// <summary>
	/// Physical size in inches, derived as pixel count over dots per inch; for example, 1080 pixels
	/// at 440 xdpi gives about 2.45.
	/// </summary>
	public float widthInches;
	public float heightInches;
	
	public virtual void  Start (){
		
		// Returning here also skips CreateAdBanner, so no banner exists for this store value.
		if (PlayerPrefs.GetString("appstore") == "noAds"){
			return;
		}
		
		// Walks UnityPlayer.currentActivity to its WindowManager and then its default Display, and
		// getMetrics fills the DisplayMetrics object in place; this path only works on an Android
		// device.
		var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var metrics = new AndroidJavaObject("android.util.DisplayMetrics");
		var activity = actClass.GetStatic<AndroidJavaObject>("currentActivity");
		var winManager = activity.Call<AndroidJavaObject>("getWindowManager");
		var display = winManager.Call<AndroidJavaObject>("getDefaultDisplay");
		display.Call("getMetrics",metrics);

		// Get screen properties
		var xdpi = metrics.Get<float>("xdpi");
		var ydpi = metrics.Get<float>("ydpi");
		var density = metrics.Get<float>("density");
		var densityDpi= metrics.Get<int>("densityDpi");
		var scaledDensity = metrics.Get<float>("scaledDensity");
		var heightPixels = metrics.Get<int>("heightPixels");
		var widthPixels = metrics.Get<int>("widthPixels");
		
		widthInches = widthPixels / xdpi;
		heightInches = heightPixels / ydpi;
		
		debugText.text = "android.util.DisplayMetrics" +
		                 "\nDensity: "+density+
		                 "\nDensityDPI: "+densityDpi+
		                 "\nHeightPixels: "+heightPixels+
		                 "\nWidthPixels: "+widthPixels+
		                 "\nScaledDensity: "+scaledDensity+
		                 "\nXDPI: "+xdpi+
		                 "\nYDPI: "+ydpi+
		                 "\n."+
		                 "widthInches: "+widthInches+
		                 "\nheightInches: "+heightInches;
		
		// Called last so heightInches is already set when the banner placement check runs.
		CreateAdBanner();
	}
	
	public virtual void  CreateAdBanner (){
		Debug.Log("################ admob CreateAdBanner() called");
		// A stored purchase flag of 1 suppresses the banner before any SDK init happens.
		if (PlayerPrefs.GetInt("playerMadeAPurchase")==1){
			return;
		}
		
		// Each store reads its own preference key for the AdMob ID; an unlisted store name skips
		// init but still reaches createBanner below.
		if (PlayerPrefs.GetString("appstore") == "google"){
			AdMobAndroid.init(PlayerPrefs.GetString("googlePlay_admobID"));
		}
		
		else if (PlayerPrefs.GetString("appstore") == "amazon"){
			AdMobAndroid.init(PlayerPrefs.GetString("amazon_admobID"));
		}
		
		else if (PlayerPrefs.GetString("appstore") == "slideme"){
			AdMobAndroid.init(PlayerPrefs.GetString("slideme_admobID"));
		}
		
		else if (PlayerPrefs.GetString("appstore") == "opera"){
			AdMobAndroid.init(PlayerPrefs.GetString("opera_admobID"));
		}
		
		else if (PlayerPrefs.GetString("appstore") == "samsung"){
			AdMobAndroid.init(PlayerPrefs.GetString("samsung_admobID"));
		}
		
		else if (PlayerPrefs.GetString("appstore") == "mobango"){
			AdMobAndroid.init(PlayerPrefs.GetString("mobango_admobID"));
		}
		
		if (heightInches < 5){
			AdMobAndroid.createBanner(AdMobAndroidAd.BANNER, AdMobAdPlacement.TOP_CENTER);
		}
		
		else{
			AdMobAndroid.createBanner(AdMobAndroidAd.BANNER, AdMobAdPlacement.TOP_CENTER);
		}
	}
	
	public virtual void  Main (){
	}
}
