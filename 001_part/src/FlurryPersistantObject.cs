/*
 * Keeps a Flurry analytics session open while the app runs. The object survives scene loads and
 * starts a session on Start with the ID for the current store. It ends the session when the app
 * pauses or quits and starts a new one on resume. Other scenes send events by broadcasting
 * "TrackEvent" to the object named "FlurryPersistantObject", as BetScene does.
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
public class FlurryPersistantObject : MonoBehaviour
{
	public virtual void  Start (){
		
		Debug.Log("###############Start() called in FlurryAndroidPersistentObject.js");
		// Persisting the object keeps both the session handling and the TrackEvent target
		// available in every later scene.
		DontDestroyOnLoad(gameObject);
		
		
		if (PlayerPrefs.GetString("appstore") == "google"){
			FlurryAndroid.onStartSession(PlayerPrefs.GetString("flurry_googlePlayID"),false,false);
		}
		
		else if (PlayerPrefs.GetString("appstore") == "amazon"){
			FlurryAndroid.onStartSession(PlayerPrefs.GetString("flurry_amazonID"),false,false);
		}
		
		else if (PlayerPrefs.GetString("appstore") == "noAds"){
			// "noAds" gets a session only at start; on resume only the google and amazon stores
			// start a new one.
			FlurryAndroid.onStartSession(PlayerPrefs.GetString("flurry_noAds"),false,false);
		}
		
		
	}
	
	public virtual void  OnApplicationPause ( bool  pause  ){
		Debug.Log("###############OnApplicationPause() called in FlurryAndroidPersistentObject.js. Game paused = "+pause);
		
		//If pausing the app then call the method onEndSession()
		if (pause){	
			// The session ends on every pause, whatever the store.
			FlurryAndroid.onEndSession();
		}
			
		else{
			if (PlayerPrefs.GetString("appstore") == "google"){
				FlurryAndroid.onStartSession(PlayerPrefs.GetString("flurry_googlePlayID"),false,false);
			}
			
			else if (PlayerPrefs.GetString("appstore") == "amazon"){
				FlurryAndroid.onStartSession(PlayerPrefs.GetString("flurry_amazonID"),false,false);
			}
		}
	}
	
	public virtual void  OnApplicationQuit (){
		Debug.Log("###############OnApplicationQuit() called in FlurryAndroidPersistentObject.js - FlurryAndroid.onEndSession(); called");
		FlurryAndroid.onEndSession();
	}
	
	public virtual void  TrackEvent ( String  eventNameIN  ){
		if(PlayerPrefs.GetString("appstore") == "google"){
			 // The store's Flurry ID is appended to the event name, so "Player Entered BetScene"
			 // is logged followed by the ID text; any other store logs nothing.
			 FlurryAndroid.logEvent(eventNameIN+PlayerPrefs.GetString("flurry_googlePlayID"));
		}
		
		else if (PlayerPrefs.GetString("appstore") == "amazon"){
			 FlurryAndroid.logEvent(eventNameIN+PlayerPrefs.GetString("flurry_amazonID"));
		}
	}
	
	public virtual void  Main (){
	}
}
